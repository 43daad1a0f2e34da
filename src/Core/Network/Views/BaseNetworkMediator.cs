/*
 * Base mediator that feeds a view's NetworkBehaviour state into subclass hooks. In Start it picks
 * one init-and-register pair by whether the state has authority. On removal it calls both
 * unregister hooks, whichever pair ran. Nothing happens when the view has no state.
 */
using Slash.Unity.StrangeIoC.Views;
using UnityEngine.Networking;

namespace Belterex.Catalog.Core.Network.Views {
	public abstract class BaseNetworkMediator<TNetworkView, TNetworkState> : Mediator<TNetworkView> where TNetworkState : NetworkBehaviour where TNetworkView : BaseNetworkView<TNetworkState> {
		protected TNetworkState State { get { return this.View.State; } }

		/// <summary>
		/// Sealed so that subclasses work through the abstract hooks instead.
		/// </summary>
		public sealed override void OnRegister() {
			base.OnRegister();
		}

		public sealed override void OnRemove() {
			base.OnRemove();

			if (this.View.State != null) {
				this.UnregisterState(this.View.State);
				this.UnregisterLocal();
			}
		}

		protected virtual void Start() {
			TNetworkState state = this.View.State;
			if (state != null) {
				if (state.hasAuthority) {
					this.InitRemote(state);
					this.RegisterLocal();
				} else {
					this.InitLocal(state);
					this.RegisterState(state);
				}
			}
		}

		protected abstract void InitLocal(TNetworkState state);

		protected abstract void InitRemote(TNetworkState state);

		protected abstract void RegisterLocal();

		protected abstract void RegisterState(TNetworkState state);

		protected abstract void UnregisterLocal();

		protected abstract void UnregisterState(TNetworkState state);
	}
}
