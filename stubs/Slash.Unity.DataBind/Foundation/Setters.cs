// Stand-in for the data-binding library's Slash.Unity.DataBind.Foundation.Setters (outside code, not in this
// repository): ComponentSingleSetter<,> and GameObjectItemsSetter.
namespace Slash.Unity.DataBind.Foundation.Setters {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Slash.Unity.DataBind.Core.Data;
	using Slash.Unity.DataBind.Core.Presentation;
	using UnityEngine;

	/// <summary>Pushes the bound value into a component (Target, by default the one on this game object).</summary>
	public abstract class ComponentSingleSetter<TComponent, TValue> : DataBindingOperator {
		public TComponent Target;

		public DataBinding Data;

		public override void Init() {
			base.Init();
			if (this.Target == null) {
				this.Target = this.GetComponent<TComponent>();
			}
			this.AddBinding(this.Data);
		}

		public override void Deinit() {
			base.Deinit();
			this.RemoveBinding(this.Data);
		}

		protected override void OnBindingValuesChanged() {
			if (this.Target != null && this.Data != null) {
				this.UpdateTargetValue(this.Target, this.Data.GetValue<TValue>());
			}
		}

		protected abstract void UpdateTargetValue(TComponent target, TValue value);
	}

	/// <summary>Creates one instance of Prefab under Target (or this transform) per item of the bound
	/// collection, each holding its item as context; rebuilt whenever the collection changes.</summary>
	public class GameObjectItemsSetter : DataBindingOperator {
		public DataBinding Data;

		public GameObject Prefab;

		public Transform Target;

		[NonSerialized]
		private readonly List<GameObject> createdItems = new List<GameObject>();

		[NonSerialized]
		private Collection collection;

		public override void Init() {
			base.Init();
			this.AddBinding(this.Data);
		}

		public override void Deinit() {
			base.Deinit();
			this.RemoveBinding(this.Data);
			this.Observe(null);
			this.ClearItems();
		}

		protected override void OnBindingValuesChanged() {
			this.Observe(this.Data == null ? null : this.Data.GetValue<Collection>());
			this.CreateItems();
		}

		private void Observe(Collection newCollection) {
			if (this.collection != null) {
				this.collection.ItemAdded -= this.OnCollectionChanged;
				this.collection.ItemRemoved -= this.OnCollectionChanged;
			}
			this.collection = newCollection;
			if (this.collection != null) {
				this.collection.ItemAdded += this.OnCollectionChanged;
				this.collection.ItemRemoved += this.OnCollectionChanged;
			}
		}

		/// <summary>
		/// Any single addition or removal here destroys every created instance and rebuilds them
		/// all from the bound value. The library's items setter instead creates or removes only the
		/// instance for the changed item.
		/// </summary>
		private void OnCollectionChanged(object item) {
			this.CreateItems();
		}

		private void ClearItems() {
			foreach (var createdItem in this.createdItems) {
				Destroy(createdItem);
			}
			this.createdItems.Clear();
		}

		private void CreateItems() {
			this.ClearItems();
			var items = this.Data == null ? null : this.Data.GetValue<IEnumerable>();
			if (items == null || this.Prefab == null) {
				return;
			}
			foreach (var item in items) {
				var createdItem = Instantiate(this.Prefab);
				createdItem.transform.SetParent(this.Target != null ? this.Target : this.transform);
				var holder = createdItem.GetComponent<ContextHolder>();
				if (holder == null) {
					holder = createdItem.AddComponent<ContextHolder>();
				}
				holder.Context = item;
				createdItem.SetActive(true);
				this.createdItems.Add(createdItem);
			}
		}
	}
}
