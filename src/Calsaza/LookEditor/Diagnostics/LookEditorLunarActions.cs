/*
 * Adds a diagnostics command to the Lunar console that logs the look shown by the assigned look
 * editor view. The command is registered in Start and all of this component's actions are removed
 * in OnDestroy. Each clothing is written on its own line as its identifier followed by its
 * category identifier in parentheses, or "none" when there is no look or no clothing list.
 */
namespace Belterex.Catalog.Calsaza.LookEditor.Diagnostics {
    using LunarConsolePlugin;
    using Slash.Collections.Utils;
    using Slash.Unity.DataBind.Core.Utils;
    using System.Linq;
    using UnityEngine;
    using Belterex.Catalog.Calsaza.LookEditor.Views;

    public class LookEditorLunarActions : MonoBehaviour {
        #region Fields

        public LookEditorView LookEditorView;

        #endregion

        #region Public Methods and Operators

        public void OnDestroy() {
            LunarConsole.UnregisterAllActions(this);
        }

        public void Start() {
            LunarConsole.RegisterAction("Look - Print current look info", this.OnPrintCurrentLookInfo);
        }

        #endregion

        #region Methods

        private void OnPrintCurrentLookInfo() {
            // Without an assigned view the command does nothing. The view's Context is used
            // without a null check.
            if (this.LookEditorView == null) {
                return;
            }

            Core.Looks.LookContext lookContext = this.LookEditorView.Context.Look;
            Debug.LogFormat("Current look:\n{0}", lookContext == null || lookContext.Clothings == null
                ? "none"
                : CollectionUtils.Implode(lookContext.Clothings.Select(clothing => string.Format("{0} ({1})", clothing.Identifier, clothing.Category.Identifier)), "\n"));
        }

        #endregion
    }
}
