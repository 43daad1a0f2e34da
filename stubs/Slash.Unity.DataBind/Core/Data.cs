// Stand-in for the data-binding library's Slash.Unity.DataBind.Core.Data value holders (outside code, not in this
// repository): IDataProvider, Property<T>, DataTrigger and the change-reporting Collection<T>.
namespace Slash.Unity.DataBind.Core.Data {
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>A value that reports its changes.</summary>
	public interface IDataProvider {
		event Action ValueChanged;

		object Value { get; }
	}

	public interface IDataProvider<out T> : IDataProvider {
		new T Value { get; }
	}

	/// <summary>A bool that a subclass computes; Update recomputes it and reports a change.</summary>
	public abstract class ComputedValue : IDataProvider<bool> {
		private bool value;

		public event Action ValueChanged;

		public bool Value {
			get { return this.value; }
		}

		object IDataProvider.Value {
			get { return this.value; }
		}

		protected abstract bool Compute();

		protected void Update() {
			var newValue = this.Compute();
			if (newValue == this.value) {
				return;
			}
			this.value = newValue;
			var handler = this.ValueChanged;
			if (handler != null) {
				handler();
			}
		}
	}

	/// <summary>Holds one value; ValueChanged fires only when a different value is set.</summary>
	public class Property<T> : IDataProvider<T> {
		private T value;

		public Property() {
		}

		public Property(T value) {
			this.value = value;
		}

		public event Action ValueChanged;

		public T Value {
			get { return this.value; }
			set {
				if (EqualityComparer<T>.Default.Equals(this.value, value)) {
					return;
				}
				this.value = value;
				var handler = this.ValueChanged;
				if (handler != null) {
					handler();
				}
			}
		}

		object IDataProvider.Value {
			get { return this.value; }
		}

		public override string ToString() {
			return this.value == null ? "null" : this.value.ToString();
		}
	}

	/// <summary>A value-less provider: Invoke reports a "change" to its listeners.</summary>
	public class DataTrigger : IDataProvider {
		public event Action ValueChanged;

		public object Value {
			get { return null; }
		}

		public void Invoke() {
			var handler = this.ValueChanged;
			if (handler != null) {
				handler();
			}
		}
	}

	/// <summary>Non-generic side of Collection&lt;T&gt;: the change events, items passed as object.</summary>
	public abstract class Collection {
		public event Action<object> ItemAdded;

		public event Action<object> ItemRemoved;

		public event Action Cleared;

		protected void OnItemAdded(object item) {
			var handler = this.ItemAdded;
			if (handler != null) {
				handler(item);
			}
		}

		protected void OnItemRemoved(object item) {
			var handler = this.ItemRemoved;
			if (handler != null) {
				handler(item);
			}
		}

		protected void OnCleared() {
			var handler = this.Cleared;
			if (handler != null) {
				handler();
			}
		}
	}

	/// <summary>A list reporting its changes. Replacing an item reports a removal and an addition;
	/// Clear reports the removal of every item, then Cleared.</summary>
	public class Collection<T> : Collection, IList<T> {
		private readonly List<T> items;

		public Collection() {
			this.items = new List<T>();
		}

		/// <summary>Starts with the items; none for null.</summary>
		public Collection(IEnumerable<T> items) {
			this.items = items == null ? new List<T>() : new List<T>(items);
		}

		public int Count {
			get { return this.items.Count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public T this[int index] {
			get { return this.items[index]; }
			set {
				var old = this.items[index];
				this.items[index] = value;
				this.OnItemRemoved(old);
				this.OnItemAdded(value);
			}
		}

		public void Add(T item) {
			this.items.Add(item);
			this.OnItemAdded(item);
		}

		public void Insert(int index, T item) {
			this.items.Insert(index, item);
			this.OnItemAdded(item);
		}

		public bool Remove(T item) {
			if (!this.items.Remove(item)) {
				return false;
			}
			this.OnItemRemoved(item);
			return true;
		}

		public void RemoveAt(int index) {
			var item = this.items[index];
			this.items.RemoveAt(index);
			this.OnItemRemoved(item);
		}

		public void Clear() {
			var old = this.items.ToArray();
			this.items.Clear();
			foreach (var item in old) {
				this.OnItemRemoved(item);
			}
			this.OnCleared();
		}

		public bool Contains(T item) {
			return this.items.Contains(item);
		}

		public int IndexOf(T item) {
			return this.items.IndexOf(item);
		}

		public void CopyTo(T[] array, int arrayIndex) {
			this.items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<T> GetEnumerator() {
			return this.items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return this.items.GetEnumerator();
		}
	}
}
