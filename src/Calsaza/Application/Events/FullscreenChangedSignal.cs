/*
 * Signal carrying the new fullscreen state, dispatched by both fullscreen commands.
 */
namespace Belterex.Catalog.Calsaza.Application.Events
{
#region Using Directives

using strange.extensions.signal.impl;

#endregion

    public class FullscreenChangedSignal : Signal<bool>
    {
    }
}
