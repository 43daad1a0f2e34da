// Stand-in for the data-binding library's Slash.Unity.DataBind.Core.Presentation components (outside code, not in
// this repository): ContextHolder, DataBinding and the operator/provider bases that components bind with.
namespace Slash.Unity.DataBind.Core.Presentation {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using Slash.Unity.DataBind.Core.Data;
	using UnityEngine;

	/// <summary>Holds the data context of its game object and the objects below it.</summary>
	public class ContextHolder : MonoBehaviour {
		[NonSerialized]
		private object context;

		[field: NonSerialized]
		public event Action ContextChanged;

		public object Context {
			get { return this.context; }
			set {
				if (this.context == value) {
					return;
				}
				this.context = value;
				var handler = this.ContextChanged;
				if (handler != null) {
					handler();
				}
			}
		}

		/// <summary>The nearest holder on the component's game object or its parents.</summary>
		internal static ContextHolder Find(Component component) {
			for (var transform = component == null ? null : component.transform; transform != null; transform = transform.parent) {
				var holder = transform.GetComponent<ContextHolder>();
				if (holder != null) {
					return holder;
				}
			}
			return null;
		}
	}

	public enum DataBindingType {
		Context,
		Provider,
		Constant,
		Reference
	}

	/// <summary>Where an operator takes a value from: a path in the nearest context, a provider, a constant
	/// (text) or an object reference.</summary>
	[Serializable]
	public class DataBinding {
		public DataBindingType Type;

		public string Path;

		public DataProvider Provider;

		public string Constant;

		public UnityEngine.Object Reference;

		[NonSerialized]
		private ContextHolder holder;

		[NonSerialized]
		private Context listenedContext;

		[field: NonSerialized]
		public event Action ValueChanged;

		public object Value {
			get {
				switch (this.Type) {
					case DataBindingType.Provider:
						return this.Provider == null ? null : this.Provider.Value;
					case DataBindingType.Constant:
						return this.Constant;
					case DataBindingType.Reference:
						return this.Reference;
					default:
						var context = this.holder == null ? null : this.holder.Context;
						if (string.IsNullOrEmpty(this.Path)) {
							return context;
						}
						var dataContext = context as Context;
						return dataContext == null ? null : dataContext.GetValue(this.Path);
				}
			}
		}

		public T GetValue<T>() {
			var value = this.Value;
			if (value is T) {
				return (T)value;
			}
			if (value is IConvertible) {
				try {
					var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
					return (T)(target.IsEnum ? Enum.Parse(target, value.ToString()) : Convert.ChangeType(value, target, CultureInfo.InvariantCulture));
				} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) {
				}
			}
			return default(T);
		}

		internal void Init(MonoBehaviour owner) {
			if (this.Type == DataBindingType.Provider && this.Provider != null) {
				this.Provider.ValueChanged += this.OnValueChanged;
			} else if (this.Type == DataBindingType.Context) {
				this.holder = ContextHolder.Find(owner);
				if (this.holder != null) {
					this.holder.ContextChanged += this.OnContextChanged;
				}
				this.ListenTo(this.holder == null ? null : this.holder.Context as Context);
			}
		}

		internal void Deinit() {
			if (this.Provider != null) {
				this.Provider.ValueChanged -= this.OnValueChanged;
			}
			if (this.holder != null) {
				this.holder.ContextChanged -= this.OnContextChanged;
				this.holder = null;
			}
			this.ListenTo(null);
		}

		private void ListenTo(Context context) {
			var listen = !string.IsNullOrEmpty(this.Path);
			if (this.listenedContext != null && listen) {
				this.listenedContext.RemoveListener(this.Path, this.OnPathValueChanged);
			}
			this.listenedContext = context;
			if (context != null && listen) {
				context.RegisterListener(this.Path, this.OnPathValueChanged);
			}
		}

		private void OnContextChanged() {
			this.ListenTo(this.holder.Context as Context);
			this.OnValueChanged();
		}

		private void OnPathValueChanged(object value) {
			this.OnValueChanged();
		}

		private void OnValueChanged() {
			var handler = this.ValueChanged;
			if (handler != null) {
				handler();
			}
		}
	}

	/// <summary>Component working on bound values: Init/Deinit on Awake/OnDestroy, Enable/Disable on
	/// OnEnable/OnDisable; OnBindingValuesChanged when enabled and any added binding changes.</summary>
	public abstract class DataBindingOperator : MonoBehaviour {
		[NonSerialized]
		private readonly List<DataBinding> bindings = new List<DataBinding>();

		[NonSerialized]
		private bool isEnabled;

		public virtual void Init() {
		}

		public virtual void Deinit() {
		}

		public virtual void Enable() {
			this.isEnabled = true;
			this.OnBindingValuesChanged();
		}

		public virtual void Disable() {
			this.isEnabled = false;
		}

		protected void AddBinding(DataBinding binding) {
			if (binding == null || this.bindings.Contains(binding)) {
				return;
			}
			this.bindings.Add(binding);
			binding.Init(this);
			binding.ValueChanged += this.OnBindingValueChanged;
		}

		protected void RemoveBinding(DataBinding binding) {
			if (binding == null || !this.bindings.Remove(binding)) {
				return;
			}
			binding.ValueChanged -= this.OnBindingValueChanged;
			binding.Deinit();
		}

		protected virtual void OnBindingValuesChanged() {
		}

		protected virtual void Awake() {
			this.Init();
		}

		protected virtual void OnEnable() {
			this.Enable();
		}

		protected virtual void OnDisable() {
			this.Disable();
		}

		protected virtual void OnDestroy() {
			this.Deinit();
		}

		private void OnBindingValueChanged() {
			if (this.isEnabled) {
				this.OnBindingValuesChanged();
			}
		}
	}

	/// <summary>Operator that provides a value read on demand; UpdateValue runs when a binding changes and
	/// reports through OnValueChanged.</summary>
	public abstract class DataProvider : DataBindingOperator, IDataProvider {
		[field: NonSerialized]
		public event Action ValueChanged;

		public abstract object Value { get; }

		protected abstract void UpdateValue();

		protected void OnValueChanged() {
			var handler = this.ValueChanged;
			if (handler != null) {
				handler();
			}
		}

		protected override void OnBindingValuesChanged() {
			this.UpdateValue();
		}
	}
}
