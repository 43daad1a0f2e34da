/*
 * Parameterless signal that ApplicationModule binds to ToggleFullscreenCommand, so dispatching it
 * runs that command.
 */
namespace Belterex.Catalog.Calsaza.Application.Commands
{
#region Using Directives

using strange.extensions.signal.impl;

#endregion

    public class ToggleFullscreenSignal : Signal
    {
    #region Constructors

        public ToggleFullscreenSignal()
        {
        }

    #endregion
    }
}
