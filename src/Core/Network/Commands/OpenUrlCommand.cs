/*
 * Opens the injected URL with Application.OpenURL each time the command runs.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.Network.Commands {
    public class OpenUrlCommand : Command {
        [Inject] public string Url { get; set; }

        public override void Execute() {
            Application.OpenURL(this.Url);
        }
    }
}
