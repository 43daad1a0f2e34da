/*
 * Provides bindable state for one product button: the product as an untyped object fixed at
 * construction, a thumbnail picture, and loading and load-failed flags kept in Property fields for
 * views to bind. DoSelect raises Select with the button itself as the argument, so one handler can
 * serve many buttons and still tell them apart.
 */
using System;
using Belterex.Catalog.Calsaza.Application.Data;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.ProductSelection.Views {

	public class ProductSelectionButtonContext : Context {
		#region Fields

		private readonly Property<bool> hasLoadingFailedProperty = new Property<bool>();

		private readonly Property<bool> isLoadingProperty = new Property<bool>();

		private readonly Property<RawPicture> thumbnailProperty = new Property<RawPicture>();
		#endregion


		#region Constructors

		public ProductSelectionButtonContext(object product) {
			this.Product = product;
		}
		#endregion


		#region Properties

		public bool HasLoadingFailed {
			get { return this.hasLoadingFailedProperty.Value; }
			set { this.hasLoadingFailedProperty.Value = value; }
		}

		public bool IsLoading {
			get { return this.isLoadingProperty.Value; }
			set { this.isLoadingProperty.Value = value; }
		}

		/// <summary>
		/// Set only by the constructor, through the private setter.
		/// </summary>
		public object Product { get; private set; }

		public RawPicture Thumbnail {
			get { return this.thumbnailProperty.Value; }
			set { this.thumbnailProperty.Value = value; }
		}
		#endregion


		#region Events

		public event Action<ProductSelectionButtonContext> Select;
		#endregion


		#region Methods

		public void DoSelect() {
			this.OnSelect();
		}

		/// <summary>
		/// Copies the delegate to a local before the null check, the same way the other contexts
		/// raise their events.
		/// </summary>
		private void OnSelect() {
			Action<ProductSelectionButtonContext> handler = this.Select;
			if (handler != null)
				handler(this);
		}
		#endregion
	}
}
