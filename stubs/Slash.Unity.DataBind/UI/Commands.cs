// Stand-in for the data-binding library's Slash.Unity.DataBind.UI.Unity.Commands (outside code, not in this
// repository): UnityEventCommand<,>, a component that calls a method of the nearest context on an engine event.
namespace Slash.Unity.DataBind.UI.Unity.Commands {
	using System;
	using System.Linq;
	using System.Reflection;
	using Slash.Unity.DataBind.Core.Data;
	using Slash.Unity.DataBind.Core.Presentation;
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>While enabled, listens to the event GetEvent returns for Target (by default the component on
	/// this game object) and calls the context method at Path ("Method" or "Nested.Method").</summary>
	public abstract class UnityEventCommand<TComponent, T> : MonoBehaviour {
		public TComponent Target;

		public string Path;

		[NonSerialized]
		private UnityEvent<T> unityEvent;

		[NonSerialized]
		private UnityAction<T> listener;

		protected abstract UnityEvent<T> GetEvent(TComponent target);

		/// <summary>Calls the command with the event argument.</summary>
		protected virtual void OnEvent(T arg0) {
			this.InvokeCommand(arg0);
		}

		/// <summary>Calls the command without arguments.</summary>
		protected void OnEvent() {
			this.InvokeCommand();
		}

		protected virtual void OnEnable() {
			if (this.Target == null) {
				this.Target = this.GetComponent<TComponent>();
			}
			this.unityEvent = this.Target == null ? null : this.GetEvent(this.Target);
			if (this.unityEvent != null) {
				this.listener = this.OnEvent;
				this.unityEvent.AddListener(this.listener);
			}
		}

		protected virtual void OnDisable() {
			if (this.unityEvent != null) {
				this.unityEvent.RemoveListener(this.listener);
				this.unityEvent = null;
			}
		}

		private void InvokeCommand(params object[] args) {
			var holder = ContextHolder.Find(this);
			if (holder == null || string.IsNullOrEmpty(this.Path)) {
				return;
			}
			var dot = this.Path.LastIndexOf('.');
			var target = dot < 0 ? holder.Context : (holder.Context as Context)?.GetValue(this.Path.Substring(0, dot));
			if (target == null) {
				return;
			}
			var name = this.Path.Substring(dot + 1);
			var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.Where(m => m.Name == name && m.GetParameters().Length <= args.Length)
				.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			if (method != null) {
				method.Invoke(target, args.Take(method.GetParameters().Length).ToArray());
			}
		}
	}
}
