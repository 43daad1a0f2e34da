// Stand-in for the IoC framework's signals (strange.extensions.signal.impl, outside code, not in this
// repository): synchronous dispatch to listeners (unique, removable by the same method group, AddOnce
// runs once), then to the commands bound to the signal's type.
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace strange.extensions.signal.impl {

	public abstract class BaseSignal {
		private readonly List<Delegate> listeners = new List<Delegate>();
		private readonly List<Delegate> once = new List<Delegate>();

		/// <summary>The command binder of the context that created this signal (set on injection).</summary>
		internal CommandBinder Commands;

		/// <summary>The signal's declared argument types, used to inject them into bound commands.</summary>
		internal abstract Type[] ArgTypes { get; }

		protected void Add(Delegate listener, bool isOnce) {
			if (listener != null && !this.listeners.Contains(listener)) {
				this.listeners.Add(listener);
			}
			if (isOnce && listener != null && !this.once.Contains(listener)) {
				this.once.Add(listener);
			}
		}

		protected void Remove(Delegate listener) {
			this.listeners.Remove(listener);
			this.once.Remove(listener);
		}

		/// <summary>Listeners to call now; once-listeners are dropped before they run.</summary>
		protected Delegate[] TakeListeners() {
			Delegate[] current = this.listeners.ToArray();
			foreach (Delegate d in this.once) {
				this.listeners.Remove(d);
			}
			this.once.Clear();
			return current;
		}

		protected void RunCommands(params object[] args) {
			if (this.Commands != null) {
				this.Commands.Run(this, args);
			}
		}
	}

	public class Signal : BaseSignal {
		internal override Type[] ArgTypes { get { return Type.EmptyTypes; } }

		public void AddListener(Action callback) { this.Add(callback, false); }

		public void AddOnce(Action callback) { this.Add(callback, true); }

		public void RemoveListener(Action callback) { this.Remove(callback); }

		public void Dispatch() {
			foreach (Delegate d in this.TakeListeners()) {
				((Action)d)();
			}
			this.RunCommands();
		}
	}

	public class Signal<T> : BaseSignal {
		internal override Type[] ArgTypes { get { return new[] { typeof(T) }; } }

		public void AddListener(Action<T> callback) { this.Add(callback, false); }

		public void AddOnce(Action<T> callback) { this.Add(callback, true); }

		public void RemoveListener(Action<T> callback) { this.Remove(callback); }

		public void Dispatch(T a) {
			foreach (Delegate d in this.TakeListeners()) {
				((Action<T>)d)(a);
			}
			this.RunCommands(a);
		}
	}

	public class Signal<T, U> : BaseSignal {
		internal override Type[] ArgTypes { get { return new[] { typeof(T), typeof(U) }; } }

		public void AddListener(Action<T, U> callback) { this.Add(callback, false); }

		public void AddOnce(Action<T, U> callback) { this.Add(callback, true); }

		public void RemoveListener(Action<T, U> callback) { this.Remove(callback); }

		public void Dispatch(T a, U b) {
			foreach (Delegate d in this.TakeListeners()) {
				((Action<T, U>)d)(a, b);
			}
			this.RunCommands(a, b);
		}
	}

	public class Signal<T, U, V> : BaseSignal {
		internal override Type[] ArgTypes { get { return new[] { typeof(T), typeof(U), typeof(V) }; } }

		public void AddListener(Action<T, U, V> callback) { this.Add(callback, false); }

		public void AddOnce(Action<T, U, V> callback) { this.Add(callback, true); }

		public void RemoveListener(Action<T, U, V> callback) { this.Remove(callback); }

		public void Dispatch(T a, U b, V c) {
			foreach (Delegate d in this.TakeListeners()) {
				((Action<T, U, V>)d)(a, b, c);
			}
			this.RunCommands(a, b, c);
		}
	}
}
