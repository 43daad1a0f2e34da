// Stand-in for the data-binding library's Slash.Unity.DataBind.StrangeIoC views and mediators (outside code, not in
// this repository): a view holding a data context, and a mediator whose Context is its view's.
namespace Slash.Unity.DataBind.StrangeIoC {
	using System;
	using Slash.Unity.DataBind.Core.Presentation;
	using Slash.Unity.StrangeIoC.Views;

	/// <summary>A view holding a data context. Setting Context calls UnregisterContext(old), then
	/// RegisterContext(new) (each only for a non-null context), and tells the mediators. On Awake a context is
	/// created when none is set and the type has a parameterless constructor. The context is also put into the
	/// ContextHolder of the view's game object, so bindings below the view find it.</summary>
	public class DataContextView<TContext> : StrangeView where TContext : class {
		[NonSerialized]
		private TContext context;

		/// <summary>Raised after the context changed, with the old and the new context.</summary>
		[field: NonSerialized]
		internal event Action<TContext, TContext> ContextChanged;

		public TContext Context {
			get { return this.context; }
			set {
				var old = this.context;
				if (ReferenceEquals(old, value)) {
					return;
				}
				if (old != null) {
					this.UnregisterContext(old);
				}
				this.context = value;
				if (value != null) {
					this.RegisterContext(value);
				}
				var holder = this.GetComponent<ContextHolder>();
				if (holder == null) {
					holder = this.gameObject.AddComponent<ContextHolder>();
				}
				holder.Context = value;
				var handler = this.ContextChanged;
				if (handler != null) {
					handler(old, value);
				}
			}
		}

		protected override void Awake() {
			if (this.context == null && typeof(TContext).GetConstructor(Type.EmptyTypes) != null && !typeof(TContext).IsAbstract) {
				this.Context = (TContext)Activator.CreateInstance(typeof(TContext));
			}
			base.Awake();
		}

		protected virtual void RegisterContext(TContext context) {
		}

		protected virtual void UnregisterContext(TContext context) {
		}
	}

	/// <summary>A mediator whose Context is its view's: setting it here or on the view calls
	/// UnregisterContext(old), then RegisterContext(new) on the mediator too, from OnRegister (which
	/// registers a context already present) until OnRemove (which unregisters it).</summary>
	public class DataContextMediator<TView, TContext> : Mediator<TView>
		where TView : DataContextView<TContext> where TContext : class {
		[NonSerialized]
		private TView registeredView;

		public TContext Context {
			get { return this.View == null ? null : this.View.Context; }
			set { this.View.Context = value; }
		}

		public override void OnRegister() {
			base.OnRegister();
			this.registeredView = this.View;
			this.registeredView.ContextChanged += this.OnViewContextChanged;
			if (this.registeredView.Context != null) {
				this.RegisterContext(this.registeredView.Context);
			}
		}

		public override void OnRemove() {
			if (this.registeredView != null) {
				this.registeredView.ContextChanged -= this.OnViewContextChanged;
				if (this.registeredView.Context != null) {
					this.UnregisterContext(this.registeredView.Context);
				}
				this.registeredView = null;
			}
			base.OnRemove();
		}

		protected virtual void RegisterContext(TContext context) {
		}

		protected virtual void UnregisterContext(TContext context) {
		}

		private void OnViewContextChanged(TContext oldContext, TContext newContext) {
			if (oldContext != null) {
				this.UnregisterContext(oldContext);
			}
			if (newContext != null) {
				this.RegisterContext(newContext);
			}
		}
	}
}
