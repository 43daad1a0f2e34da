/*
 * Parameterless signal that ApplicationModule binds to EnableFullscreenCommand, so dispatching it
 * runs that command.
 */
namespace Belterex.Catalog.Calsaza.Application.Commands
{
#region Using Directives

using strange.extensions.signal.impl;

#endregion

    public class EnableFullscreenSignal : Signal
    {
    #region Constructors

        public EnableFullscreenSignal()
        {
        }

    #endregion
    }
}
