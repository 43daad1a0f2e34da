/*
 * Base view holding a reference to its NetworkBehaviour state. When the field is empty, Reset
 * fills it from the same GameObject in the editor. Start logs a warning if it is still unset.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Networking;

namespace Belterex.Catalog.Core.Network.Views {
	public abstract class BaseNetworkView<TNetworkState> : View where TNetworkState : NetworkBehaviour {
		public TNetworkState State;

		protected virtual void Reset() {
			if (this.State == null) {
				this.State = this.GetComponent<TNetworkState>();
			}
		}

		protected override void Start() {
			base.Start();

			if (this.State == null) {
				Debug.LogWarningFormat(this, "No network state of type {0} referenced", typeof(TNetworkState).Name);
			}
		}
	}
}
