namespace Belterex.Catalog.Calsaza.Application.Diagnostics
{
#region Using Directives

using UnityEngine;

#endregion

    /// <summary>
    /// This script is used to register Lunar Console actions to conveniently run methods in-game.
    /// </summary>
    public class ApplicationLunarActions : MonoBehaviour
    {
        /// <summary>
        /// Adds a console action that logs the app version and identifier.
        /// </summary>
        public void Start()
        {
            LunarConsolePlugin.LunarConsole.RegisterAction("Print version info", this.PrintVersionInfo);
        }

        public void OnDestroy()
        {
            // Removes every action registered for this object so the console keeps no callback
            // into a destroyed object.
            LunarConsolePlugin.LunarConsole.UnregisterAllActions(this);
        }

        private void PrintVersionInfo()
        {
            Debug.LogFormat("Version: {0}; Identifier: {1}; ", Application.version, Application.identifier);
        }
    }
}
