// Stand-in for the data-binding library's Slash.Unity.DataBind.Foundation.Utils (outside code, not in this
// repository): CollectionObserver<T> and the collection aggregations that follow their items.
namespace Slash.Unity.DataBind.Foundation.Utils {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Slash.Unity.DataBind.Core.Data;

	/// <summary>Reports every item entering (RegisterItem) or leaving (UnregisterItem) the observed collection,
	/// including the items present at Init and at Deinit.</summary>
	public class CollectionObserver<T> {
		public event Action<T> RegisterItem;

		public event Action<T> UnregisterItem;

		public Collection<T> Collection { get; private set; }

		public void Init(Collection<T> collection) {
			this.Deinit();
			if (collection == null) {
				return;
			}
			this.Collection = collection;
			collection.ItemAdded += this.OnItemAdded;
			collection.ItemRemoved += this.OnItemRemoved;
			foreach (var item in collection.ToList()) {
				this.OnItemAdded(item);
			}
		}

		/// <summary>Stops observing; Collection is null already while the items are unregistered.</summary>
		public void Deinit() {
			var collection = this.Collection;
			if (collection == null) {
				return;
			}
			collection.ItemAdded -= this.OnItemAdded;
			collection.ItemRemoved -= this.OnItemRemoved;
			this.Collection = null;
			foreach (var item in collection.ToList()) {
				this.OnItemRemoved(item);
			}
		}

		private void OnItemAdded(object item) {
			var handler = this.RegisterItem;
			if (handler != null) {
				handler((T)item);
			}
		}

		private void OnItemRemoved(object item) {
			var handler = this.UnregisterItem;
			if (handler != null) {
				handler((T)item);
			}
		}
	}

	/// <summary>Calls back when the collection changes or any provider returned for its items changes.</summary>
	internal class CollectionItemsWatcher<T> {
		private readonly Action changed;

		private readonly Func<T, IEnumerable<IDataProvider>> providersOf;

		private readonly List<IDataProvider> providers = new List<IDataProvider>();

		public CollectionItemsWatcher(Collection<T> collection, Func<T, IEnumerable<IDataProvider>> providersOf, Action changed) {
			this.Collection = collection;
			this.providersOf = providersOf;
			this.changed = changed;
			if (collection != null) {
				collection.ItemAdded += this.OnCollectionChanged;
				collection.ItemRemoved += this.OnCollectionChanged;
			}
			this.Subscribe();
		}

		public Collection<T> Collection { get; private set; }

		private void OnCollectionChanged(object item) {
			this.Subscribe();
			this.changed();
		}

		private void Subscribe() {
			foreach (var provider in this.providers) {
				provider.ValueChanged -= this.changed;
			}
			this.providers.Clear();
			if (this.Collection == null) {
				return;
			}
			foreach (var item in this.Collection) {
				this.providers.AddRange(this.providersOf(item) ?? Enumerable.Empty<IDataProvider>());
			}
			foreach (var provider in this.providers) {
				provider.ValueChanged += this.changed;
			}
		}
	}

	public static class CollectionAggregation {
		public static CollectionAggregation<T, float> Sum<T>(Collection<T> collection, Func<T, float> selector) {
			return new CollectionAggregation<T, float>(collection, selector, values => values.Sum());
		}
	}

	/// <summary>A value aggregated over the items of a collection, updated when items are added or removed
	/// and when a data provider of an item (a context) changes.</summary>
	public class CollectionAggregation<T, TValue> : IDataProvider<TValue> {
		private readonly Func<IEnumerable<TValue>, TValue> aggregate;

		private readonly Func<T, TValue> selector;

		private readonly CollectionItemsWatcher<T> watcher;

		private TValue value;

		public CollectionAggregation(Collection<T> collection, Func<T, TValue> selector, Func<IEnumerable<TValue>, TValue> aggregate) {
			this.selector = selector;
			this.aggregate = aggregate;
			this.watcher = new CollectionItemsWatcher<T>(collection, ProvidersOf, this.Update);
			this.value = this.Compute();
		}

		public event Action ValueChanged;

		public TValue Value {
			get { return this.value; }
		}

		object IDataProvider.Value {
			get { return this.value; }
		}

		internal static IEnumerable<IDataProvider> ProvidersOf(T item) {
			var context = item as Context;
			return context == null ? null : context.GetDataProviders();
		}

		private TValue Compute() {
			var collection = this.watcher.Collection;
			return this.aggregate(collection == null ? Enumerable.Empty<TValue>() : collection.Select(this.selector).ToList());
		}

		private void Update() {
			var newValue = this.Compute();
			if (EqualityComparer<TValue>.Default.Equals(newValue, this.value)) {
				return;
			}
			this.value = newValue;
			var handler = this.ValueChanged;
			if (handler != null) {
				handler();
			}
		}
	}
}
