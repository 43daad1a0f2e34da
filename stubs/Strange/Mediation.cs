// Stand-in for the IoC framework's mediation (strange.extensions.mediation.*, outside code, not in this
// repository): BindView<TView>().ToMediator<TMediator>(); a view that wakes up (Awake, or Start at the
// latest) is injected and gets each bound mediator added to its GameObject, injected and registered;
// when the view is destroyed its mediators are removed (OnRemove).
using System;
using System.Collections.Generic;
using strange.extensions.injector;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api {

	public interface IMediationBinder {
		IMediationBinding BindView<T>();
	}

	public interface IMediationBinding {
		IMediationBinding ToMediator<T>();
	}

	/// <summary>What the mediation binder needs from a mediator (implemented by the module system's Mediator).</summary>
	internal interface IViewMediator {
		void Register(MonoBehaviour view);

		void Remove();
	}
}

namespace strange.extensions.mediation.impl {

	public class MediationBinder : IMediationBinder {
		/// <summary>The binder views register with (the one context of the program).</summary>
		internal static MediationBinder Active;

		private readonly InjectionBinder injectionBinder;
		private readonly Dictionary<Type, List<Type>> mediators = new Dictionary<Type, List<Type>>();
		private readonly Dictionary<MonoBehaviour, List<IViewMediator>> registered =
				new Dictionary<MonoBehaviour, List<IViewMediator>>(ReferenceEqualityComparer.Instance);

		/// <summary>View types in the order they were bound (the module system reads which a module bound).</summary>
		internal readonly List<Type> BoundViews = new List<Type>();

		public MediationBinder(InjectionBinder injectionBinder) {
			this.injectionBinder = injectionBinder;
		}

		public IMediationBinding BindView<T>() {
			if (!this.mediators.ContainsKey(typeof(T))) {
				this.mediators[typeof(T)] = new List<Type>();
				this.BoundViews.Add(typeof(T));
			}
			return new Binding(this.mediators[typeof(T)]);
		}

		internal bool IsRegistered(MonoBehaviour view) { return this.registered.ContainsKey(view); }

		internal void Register(MonoBehaviour view) {
			if (this.registered.ContainsKey(view)) {
				return;
			}
			List<IViewMediator> created = new List<IViewMediator>();
			this.registered[view] = created;
			this.injectionBinder.Inject(view);
			for (Type type = view.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
				if (!this.mediators.TryGetValue(type, out List<Type> mediatorTypes)) {
					continue;
				}
				foreach (Type mediatorType in mediatorTypes.ToArray()) {
					IViewMediator mediator = (IViewMediator)view.gameObject.AddComponent(mediatorType);
					created.Add(mediator);
					this.injectionBinder.Inject(mediator);
					mediator.Register(view);
				}
			}
		}

		internal void Unregister(MonoBehaviour view) {
			if (this.registered.TryGetValue(view, out List<IViewMediator> created)) {
				this.registered.Remove(view);
				foreach (IViewMediator mediator in created) {
					mediator.Remove();
				}
			}
		}

		private class Binding : IMediationBinding {
			private readonly List<Type> mediatorTypes;

			public Binding(List<Type> mediatorTypes) {
				this.mediatorTypes = mediatorTypes;
			}

			public IMediationBinding ToMediator<T>() {
				if (!this.mediatorTypes.Contains(typeof(T))) {
					this.mediatorTypes.Add(typeof(T));
				}
				return this;
			}
		}
	}

	/// <summary>A component that registers with the context's mediation binder when it wakes up.</summary>
	public class View : MonoBehaviour {
		protected virtual void Awake() {
			this.bubbleToContext(this, true, false);
		}

		protected virtual void Start() {
			MediationBinder binder = MediationBinder.Active;
			if (binder != null && !binder.IsRegistered(this)) {
				this.bubbleToContext(this, true, true);
			}
		}

		protected virtual void OnDestroy() {
			this.bubbleToContext(this, false, false);
		}

		protected virtual void bubbleToContext(MonoBehaviour view, bool toAdd, bool finalTry) {
			MediationBinder binder = MediationBinder.Active;
			if (binder == null) {
				return;
			}
			if (toAdd) {
				binder.Register(view);
			} else {
				binder.Unregister(view);
			}
		}
	}
}
