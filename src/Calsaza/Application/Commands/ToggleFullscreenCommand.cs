/*
 * Runs for ToggleFullscreenSignal: it leaves fullscreen when in it, otherwise enters it the same
 * way EnableFullscreenCommand does, and unlike that command it always dispatches
 * FullscreenChangedSignal.
 */
namespace Belterex.Catalog.Calsaza.Application.Commands
{
#region Using Directives

using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Calsaza.Application.Events;

#endregion

    public class ToggleFullscreenCommand : Command
    {
    #region Properties

        [Inject]
        public FullscreenChangedSignal FullscreenChangedSignal { get; set; }

    #endregion

    #region Methods

        public override void Execute()
        {
            Debug.Log("Toggling fullscreen");
            if (Screen.fullScreen)
            {
                // Leaving fullscreen keeps the current resolution.
                Screen.fullScreen = false;
            }
            else if (Screen.resolutions.Length > 0)
            {
                Resolution resolution = Screen.resolutions[Screen.resolutions.Length - 1];
                Screen.SetResolution(resolution.width, resolution.height, true);
            }
            else
            {
                Screen.fullScreen = true;
            }
            this.FullscreenChangedSignal.Dispatch(Screen.fullScreen);
        }

    #endregion
    }
}
