// Stand-in for the IoC framework's injector (strange.extensions.injector.*, outside code, not in this
// repository): bindings by type and optional name, built in any order from Bind<T>(); a bound
// instance (To/ToValue) wins over ToSingleton (one lazy instance), otherwise each request creates a new
// object, through its constructor with the fewest parameters (resolved from the bindings). Created objects
// and bound instances get their [Inject] properties filled once. CrossContext
// is accepted: there is one context.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace strange.extensions.injector.api {

	public interface IInjectionBinder {
		IInjectionBinding Bind<T>();

		T GetInstance<T>();

		void Unbind<T>();
	}

	public interface IInjectionBinding {
		IInjectionBinding CrossContext();

		IInjectionBinding To(object instance);

		IInjectionBinding ToName(object name);

		IInjectionBinding ToSingleton();

		IInjectionBinding ToValue(object instance);
	}
}

namespace strange.extensions.injector {

	internal class InjectionBinding : IInjectionBinding {
		public readonly Type Key;
		public object Name;
		public bool IsSingleton;
		public bool HasValue;
		public object Value;

		public InjectionBinding(Type key) {
			this.Key = key;
		}

		public IInjectionBinding CrossContext() { return this; }

		public IInjectionBinding To(object instance) {
			this.HasValue = true;
			this.Value = instance;
			return this;
		}

		public IInjectionBinding ToName(object name) {
			this.Name = name;
			return this;
		}

		public IInjectionBinding ToSingleton() {
			this.IsSingleton = true;
			return this;
		}

		public IInjectionBinding ToValue(object instance) { return this.To(instance); }
	}

	public class InjectionBinder : IInjectionBinder {
		private static readonly Dictionary<Type, PropertyInfo[]> injectables = new Dictionary<Type, PropertyInfo[]>();

		private readonly List<InjectionBinding> bindings = new List<InjectionBinding>();
		private readonly ConditionalWeakTable<object, object> injected = new ConditionalWeakTable<object, object>();

		/// <summary>The command binder that signals created here hand their dispatches to.</summary>
		internal CommandBinder Commands;

		public IInjectionBinding Bind<T>() {
			InjectionBinding binding = new InjectionBinding(typeof(T));
			this.bindings.Add(binding);
			return binding;
		}

		public T GetInstance<T>() { return (T)this.GetInstance(typeof(T), null); }

		public void Unbind<T>() { this.bindings.RemoveAll(b => b.Key == typeof(T) && b.Name == null); }

		internal bool IsBound(Type type) { return this.bindings.Exists(b => b.Key == type && b.Name == null); }

		public object GetInstance(Type type, object name) {
			// The latest binding of a type and name wins.
			for (int i = this.bindings.Count - 1; i >= 0; i--) {
				InjectionBinding binding = this.bindings[i];
				if (binding.Key == type && Equals(binding.Name, name)) {
					return this.Resolve(binding);
				}
			}
			throw new InvalidOperationException(string.Format("Injection: nothing bound to {0}{1}", type.FullName,
					name == null ? "" : " named '" + name + "'"));
		}

		/// <summary>
		/// Fills the [Inject] properties of the target once; a property whose type is one of argTypes gets
		/// the matching argument (signal arguments for commands).
		/// </summary>
		public void Inject(object target, Type[] argTypes = null, object[] args = null) {
			if (target == null || target.GetType().IsValueType || this.injected.TryGetValue(target, out object _)) {
				return;
			}
			this.injected.Add(target, null);
			if (target is BaseSignal signal && signal.Commands == null) {
				signal.Commands = this.Commands;
			}
			foreach (PropertyInfo property in Injectables(target.GetType())) {
				InjectAttribute attribute = property.GetCustomAttribute<InjectAttribute>(true);
				int argIndex = argTypes == null || attribute.Name != null ? -1 : Array.IndexOf(argTypes, property.PropertyType);
				object value = argIndex >= 0 ? args[argIndex] : this.GetInstance(property.PropertyType, attribute.Name);
				property.SetValue(target, value);
			}
		}

		private object Resolve(InjectionBinding binding) {
			if (binding.HasValue) {
				this.Inject(binding.Value);
				return binding.Value;
			}
			if (binding.IsSingleton) {
				if (binding.Value == null) {
					// Stored before injection, so cyclic injections get the same instance.
					binding.Value = this.Create(binding.Key);
					this.Inject(binding.Value);
				}
				return binding.Value;
			}
			object instance = this.Create(binding.Key);
			this.Inject(instance);
			return instance;
		}

		/// <summary>Creates the type through its constructor with the fewest parameters, each resolved from the bindings.</summary>
		private object Create(Type type) {
			ConstructorInfo constructor = null;
			foreach (ConstructorInfo candidate in type.GetConstructors()) {
				if (constructor == null || candidate.GetParameters().Length < constructor.GetParameters().Length) {
					constructor = candidate;
				}
			}
			ParameterInfo[] parameters = constructor.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				args[i] = this.GetInstance(parameters[i].ParameterType, null);
			}
			return constructor.Invoke(args);
		}

		private static PropertyInfo[] Injectables(Type type) {
			lock (injectables) {
				if (!injectables.TryGetValue(type, out PropertyInfo[] properties)) {
					List<PropertyInfo> list = new List<PropertyInfo>();
					for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
						foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public |
								BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (p.CanWrite && p.IsDefined(typeof(InjectAttribute), true) && !list.Exists(q => q.Name == p.Name)) {
								list.Add(p);
							}
						}
					}
					properties = list.ToArray();
					injectables[type] = properties;
				}
				return properties;
			}
		}
	}
}
