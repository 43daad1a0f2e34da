/*
 * Runs when EnableFullscreenSignal is dispatched and switches to fullscreen at the last entry of
 * Screen.resolutions, or just sets Screen.fullScreen when that list is empty.
 */
namespace Belterex.Catalog.Calsaza.Application.Commands
{
#region Using Directives

using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Calsaza.Application.Events;

#endregion

    public class EnableFullscreenCommand : Command
    {
    #region Properties

        [Inject]
        public FullscreenChangedSignal FullscreenChangedSignal { get; set; }

    #endregion

    #region Methods

        public override void Execute()
        {
            // Already in fullscreen: returns without dispatching FullscreenChangedSignal.
            if (Screen.fullScreen)
            {
                return;
            }
            Debug.Log("Enabling fullscreen");
            if (Screen.resolutions.Length > 0)
            {
                Resolution resolution = Screen.resolutions[Screen.resolutions.Length - 1];
                Screen.SetResolution(resolution.width, resolution.height, true);
            }
            else
            {
                Screen.fullScreen = true;
            }
            // Reports whatever Screen.fullScreen reads right after the change.
            this.FullscreenChangedSignal.Dispatch(Screen.fullScreen);
        }

    #endregion
    }
}
