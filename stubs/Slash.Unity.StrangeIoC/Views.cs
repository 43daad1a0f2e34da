// Stand-in for the module system's view and mediator bases (Slash.Unity.StrangeIoC.Views, outside code,
// not in this repository): a mediator is a component added beside its view, given the view, injected,
// then OnRegister; OnRemove when the view goes away.
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Slash.Unity.StrangeIoC.Views {

	public class StrangeView : View {
	}

	public class Mediator<TView> : MonoBehaviour, IViewMediator {
		public TView View { get; private set; }

		public virtual void OnRegister() {
		}

		public virtual void OnRemove() {
		}

		void IViewMediator.Register(MonoBehaviour view) {
			this.View = (TView)(object)view;
			this.OnRegister();
		}

		void IViewMediator.Remove() {
			this.OnRemove();
		}
	}
}
