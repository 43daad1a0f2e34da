// Stand-in for the engine's UnityEngine.Events (outside code, not in this repository): UnityEvent and
// UnityEvent<T0> with runtime listeners (AddListener/RemoveListener/Invoke) and the UnityAction
// delegates. Invoke calls the listeners present when it starts, in the order they were added.
namespace UnityEngine.Events {
	using System;
	using System.Collections.Generic;

	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase {
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			this.listeners.Add(call);
		}

		public void RemoveListener(UnityAction call) {
			this.listeners.Remove(call);
		}

		public void Invoke() {
			foreach (var listener in this.listeners.ToArray()) {
				listener();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			this.listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call) {
			this.listeners.Remove(call);
		}

		public void Invoke(T0 arg0) {
			foreach (var listener in this.listeners.ToArray()) {
				listener(arg0);
			}
		}
	}
}
