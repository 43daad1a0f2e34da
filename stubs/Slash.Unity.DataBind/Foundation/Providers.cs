// Stand-in for the data-binding library's Slash.Unity.DataBind.Foundation filters and providers (outside code, not
// in this repository): CollectionAnyFilter<T>, ComparisonCheck, ConstantObject<T>, ComponentDataProvider<,>.
namespace Slash.Unity.DataBind.Foundation.Filters {
	using System;
	using Slash.Unity.DataBind.Core.Data;
	using Slash.Unity.DataBind.Foundation.Utils;

	/// <summary>True while the selector gives true (a bool, or a provider holding true) for any item; follows
	/// additions, removals and changes of the selected providers.</summary>
	public class CollectionAnyFilter<T> : ComputedValue {
		private readonly Func<T, object> selector;

		private readonly CollectionItemsWatcher<T> watcher;

		public CollectionAnyFilter(Collection<T> collection, Func<T, object> selector) {
			this.selector = selector;
			this.watcher = new CollectionItemsWatcher<T>(collection, item => {
				var provider = selector(item) as IDataProvider;
				return provider == null ? null : new[] { provider };
			}, this.Update);
			this.Update();
		}

		protected override bool Compute() {
			if (this.watcher.Collection == null) {
				return false;
			}
			foreach (var item in this.watcher.Collection) {
				var selected = this.selector(item);
				var provider = selected as IDataProvider;
				if (true.Equals(provider != null ? provider.Value : selected)) {
					return true;
				}
			}
			return false;
		}

	}
}

namespace Slash.Unity.DataBind.Foundation.Providers.Objects {
	using System;
	using Slash.Unity.DataBind.Core.Data;

	/// <summary>A provider of a value that never changes.</summary>
	public class ConstantObject<T> : IDataProvider<T> {
		public ConstantObject(T value) {
			this.Value = value;
		}

		public event Action ValueChanged;

		public T Value { get; private set; }

		object IDataProvider.Value {
			get { return this.Value; }
		}
	}
}

namespace Slash.Unity.DataBind.Foundation.Providers.Checks {
	using System;
	using System.Collections;
	using Slash.Unity.DataBind.Core.Data;

	public enum ComparisonType {
		Equal,
		NotEqual,
		LessThan,
		LessThanOrEqual,
		GreaterThan,
		GreaterThanOrEqual
	}

	/// <summary>Compares two values (providers are read and followed) and reports when the result changes.</summary>
	public class ComparisonCheck : ComputedValue {
		private readonly object first;

		private readonly object second;

		private readonly ComparisonType comparison;

		public ComparisonCheck(object first, object second, ComparisonType comparison) {
			this.first = first;
			this.second = second;
			this.comparison = comparison;
			foreach (var operand in new[] { first, second }) {
				var provider = operand as IDataProvider;
				if (provider != null) {
					provider.ValueChanged += this.Update;
				}
			}
			this.Update();
		}

		private static object Read(object operand) {
			var provider = operand as IDataProvider;
			return provider != null ? provider.Value : operand;
		}

		protected override bool Compute() {
			var a = Read(this.first);
			var b = Read(this.second);
			if (this.comparison == ComparisonType.Equal || this.comparison == ComparisonType.NotEqual) {
				return Equals(a, b) == (this.comparison == ComparisonType.Equal);
			}
			var order = Comparer.Default.Compare(a, b);
			switch (this.comparison) {
				case ComparisonType.LessThan:
					return order < 0;
				case ComparisonType.LessThanOrEqual:
					return order <= 0;
				case ComparisonType.GreaterThan:
					return order > 0;
				default:
					return order >= 0;
			}
		}

	}
}

namespace Slash.Unity.DataBind.Foundation.Providers.Getters {
	using Slash.Unity.DataBind.Core.Presentation;

	/// <summary>Provides a value read from a component (Target, by default the one on this game object);
	/// subclasses report its changes through OnTargetValueChanged.</summary>
	public abstract class ComponentDataProvider<TComponent, TData> : DataProvider {
		public TComponent Target;

		public override object Value {
			get { return this.Target == null ? (object)default(TData) : this.GetValue(this.Target); }
		}

		public override void Init() {
			base.Init();
			if (this.Target == null) {
				this.Target = this.GetComponent<TComponent>();
			}
			if (this.Target != null) {
				this.AddListener(this.Target);
			}
		}

		public override void Deinit() {
			if (this.Target != null) {
				this.RemoveListener(this.Target);
			}
			base.Deinit();
		}

		protected abstract void AddListener(TComponent target);

		protected abstract TData GetValue(TComponent target);

		protected abstract void RemoveListener(TComponent target);

		protected void OnTargetValueChanged() {
			this.OnValueChanged();
		}

		protected override void UpdateValue() {
			this.OnValueChanged();
		}
	}
}
