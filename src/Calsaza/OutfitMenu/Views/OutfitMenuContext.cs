/*
 * Provides bindable state and events for the outfit menu. It holds the look being edited, and a
 * collection observer on that look's clothings recomputes CanClearLook whenever an item is
 * registered or unregistered. The view calls the Do methods to raise Cancel, ClearLook and
 * ShowBookmarks, which OutfitMenuMediator handles.
 */
using System;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Foundation.Utils;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Views {

	public class OutfitMenuContext : Context {
		#region Fields

		private readonly CollectionObserver<ClothingContext> editingLookClothingsObserver;

		private readonly Property<bool> canClearLookProperty = new Property<bool>();

		private readonly Property<LookContext> editingLookProperty = new Property<LookContext>();

		private readonly Property<bool> isVisibleProperty = new Property<bool>();
		#endregion


		#region Constructors
		public OutfitMenuContext() {
			editingLookClothingsObserver = new CollectionObserver<ClothingContext>();
			// CanClearLook is recomputed only from these two observer callbacks.
			editingLookClothingsObserver.RegisterItem += clothing => this.UpdateCanClearLook();
			editingLookClothingsObserver.UnregisterItem += clothing => this.UpdateCanClearLook();
		}
		#endregion


		#region Properties

		public bool CanClearLook {
			get { return this.canClearLookProperty.Value; }
			private set { this.canClearLookProperty.Value = value; }
		}

		public LookContext EditingLook {
			get { return editingLookProperty.Value; }
			set {
				editingLookProperty.Value = value;
				// Deinit detaches the previous look's collection so its changes stop updating
				// CanClearLook. If the new look or its clothings is null, the observer stays
				// detached.
				this.editingLookClothingsObserver.Deinit();
				var clothings = value == null ? null : value.Clothings;
				if (clothings != null) {
					this.editingLookClothingsObserver.Init(clothings);
				}
			}
		}

		public bool IsVisible {
			get { return this.isVisibleProperty.Value; }
			set { this.isVisibleProperty.Value = value; }
		}
		#endregion


		#region Events

		public event Action Cancel;

		public event Action ClearLook;

		public event Action ShowBookmarks;
		#endregion


		#region Methods

		public void DoCancel() {
			this.OnCancel();
		}

		public void DoClearLook() {
			this.OnClearLook();
		}

		public void DoShowBookmarks() {
			this.OnShowBookmarks();
		}

		/// <summary>
		/// Copies the delegate to a local before the null check, so the value that was checked is
		/// the one invoked.
		/// </summary>
		private void OnCancel() {
			Action handler = this.Cancel;
			if (handler != null)
				handler();
		}

		private void OnClearLook() {
			Action handler = this.ClearLook;
			if (handler != null)
				handler();
		}

		private void OnShowBookmarks() {
			Action handler = this.ShowBookmarks;
			if (handler != null)
				handler();
		}

		/// <summary>
		/// Example: an observed collection with 2 items gives true; no collection, or an empty one,
		/// gives false.
		/// </summary>
		private void UpdateCanClearLook() {
			this.CanClearLook = this.editingLookClothingsObserver.Collection != null && this.editingLookClothingsObserver.Collection.Count > 0;
		}
		#endregion
	}
}
