// Stand-in for the data-binding library's Slash.Unity.DataBind.Core.Data.Context (outside code, not in this
// repository): base of data contexts. A member "Foo" is the data provider held in the field "fooProperty" (or
// "foo", or a member named "Foo"); paths are such names joined by dots through nested contexts.
namespace Slash.Unity.DataBind.Core.Data {
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public class Context {
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly List<PathListener> listeners = new List<PathListener>();

		/// <summary>Calls back with the new value whenever the value at the path changes.</summary>
		public void RegisterListener(string path, Action<object> callback) {
			var listener = new PathListener(path, callback);
			listener.Attach(this);
			this.listeners.Add(listener);
		}

		public void RemoveListener(string path, Action<object> callback) {
			var index = this.listeners.FindIndex(l => l.Path == path && l.Callback == callback);
			if (index >= 0) {
				this.listeners[index].Attach(null);
				this.listeners.RemoveAt(index);
			}
		}

		/// <summary>The current value at the path (null when it does not resolve).</summary>
		public object GetValue(string path) {
			object value = this;
			foreach (var name in path.Split('.')) {
				var context = value as Context;
				if (context == null) {
					return null;
				}
				value = context.GetMemberValue(name);
			}
			return value;
		}

		internal IDataProvider GetDataProvider(string name) {
			var lower = name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
			return this.FindMember(lower + "Property") as IDataProvider
				?? this.FindMember(lower) as IDataProvider
				?? this.FindMember(name) as IDataProvider;
		}

		internal object GetMemberValue(string name) {
			var provider = this.GetDataProvider(name);
			return provider != null ? provider.Value : this.FindMember(name);
		}

		/// <summary>Every data provider held in a field of this context.</summary>
		internal IEnumerable<IDataProvider> GetDataProviders() {
			for (var type = this.GetType(); type != null && type != typeof(Context); type = type.BaseType) {
				foreach (var field in type.GetFields(Members)) {
					var provider = field.GetValue(this) as IDataProvider;
					if (provider != null) {
						yield return provider;
					}
				}
			}
		}

		private object FindMember(string name) {
			for (var type = this.GetType(); type != null && type != typeof(Context); type = type.BaseType) {
				var field = type.GetField(name, Members);
				if (field != null) {
					return field.GetValue(this);
				}
				var property = type.GetProperty(name, Members);
				if (property != null && property.GetIndexParameters().Length == 0 && property.GetGetMethod(true) != null) {
					return property.GetValue(this, null);
				}
			}
			return null;
		}

		/// <summary>Follows one path from a context: listens to the provider of the first name and moves the
		/// listener of the rest of the path to the new nested context whenever that value changes.</summary>
		private class PathListener {
			public readonly Action<object> Callback;

			public readonly string Path;

			private readonly PathListener child;

			private readonly string head;

			private Context context;

			private IDataProvider provider;

			public PathListener(string path, Action<object> callback) {
				this.Path = path;
				this.Callback = callback;
				var dot = path.IndexOf('.');
				this.head = dot < 0 ? path : path.Substring(0, dot);
				this.child = dot < 0 ? null : new PathListener(path.Substring(dot + 1), callback);
			}

			private object CurrentValue {
				get {
					if (this.child != null) {
						return this.child.CurrentValue;
					}
					return this.context == null ? null : this.context.GetMemberValue(this.head);
				}
			}

			public void Attach(Context newContext) {
				if (this.provider != null) {
					this.provider.ValueChanged -= this.OnValueChanged;
				}
				this.context = newContext;
				this.provider = newContext == null ? null : newContext.GetDataProvider(this.head);
				if (this.provider != null) {
					this.provider.ValueChanged += this.OnValueChanged;
				}
				if (this.child != null) {
					this.child.Attach(newContext == null ? null : newContext.GetMemberValue(this.head) as Context);
				}
			}

			private void OnValueChanged() {
				if (this.child != null) {
					this.child.Attach(this.provider.Value as Context);
				}
				this.Callback(this.CurrentValue);
			}
		}
	}
}
