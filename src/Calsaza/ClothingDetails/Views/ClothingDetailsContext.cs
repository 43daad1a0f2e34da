/*
 * Holds the bindable state of a clothing detail screen and turns user actions into plain events
 * for a mediator to handle. The Do* methods are the entry points for the view's bindings, and each
 * one raises the matching event. Color variant items in Variants are watched, so selecting one
 * raises SelectVariant with that variant's clothing. Setting Clothing rebuilds the bookmark
 * button's look so that it holds just the current clothing.
 */
namespace Belterex.Catalog.Calsaza.ClothingDetails.Views
{
	using System;
	using Slash.Unity.DataBind.Core.Data;
	using Slash.Unity.DataBind.Foundation.Utils;
	using Belterex.Catalog.Core.Clothings.Contexts;
	using Belterex.Catalog.Core.Looks;
	using Belterex.Catalog.Calsaza.Bookmarks.Views;
	using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;

	public class ClothingDetailsContext : Context
	{
		#region Events

		public event Action AddToCart;

		public event Action Clear;

		public event Action SelectNextImage;

		public event Action SelectPrevImage;

		public event Action RemoveClothing;

		public event Action<ClothingContext> SelectVariant;

		public event Action VisitShopSite;

		#endregion

		#region Fields

		private readonly Property<ClothingContext> clothingProperty = new Property<ClothingContext>();

		private readonly Property<ClothingGalleryImageSelectionContext> galleryImageSelectionProperty =
			new Property<ClothingGalleryImageSelectionContext>(new ClothingGalleryImageSelectionContext());

		private readonly Property<bool> isProductInfoVisibleProperty = new Property<bool>();

		private readonly Property<ClothingGalleryImageContext> selectedGalleryImageProperty =
			new Property<ClothingGalleryImageContext>();

		private readonly Collection<ClothingColorVariantContext> variants = new Collection<ClothingColorVariantContext>();

		#endregion

		#region Constructors and Destructors

		public ClothingDetailsContext()
		{
			// The observer hooks each variant added to Variants and unhooks each removed one, so
			// callers only add or remove items and never subscribe to their Select events
			// themselves.
			var observer = new CollectionObserver<ClothingColorVariantContext>();
			observer.RegisterItem += variant =>
				{
					variant.Select += this.OnSelectVariant;
				};
			observer.UnregisterItem += variant =>
				{
					variant.Select -= this.OnSelectVariant;
				};
			observer.Init(this.variants);

			// The look starts empty and is filled by OnClothingChanged; the mediator uses this
			// look to find an existing bookmark for the shown clothing.
			this.BookmarkToggleButton = new BookmarkToggleButtonContext
			{
				IsVisible = true,
				Look = new LookContext()
			};

			// Subscribed last, after BookmarkToggleButton exists, because the handler writes to
			// it.
			this.clothingProperty.ValueChanged += this.OnClothingChanged;
		}

		#endregion

		#region Public Properties

		public BookmarkToggleButtonContext BookmarkToggleButton { get; private set; }

		public ClothingContext Clothing
		{
			get
			{
				return this.clothingProperty.Value;
			}

			set
			{
				this.clothingProperty.Value = value;
			}
		}

		public ClothingGalleryImageSelectionContext GalleryImageSelection
		{
			get
			{
				return this.galleryImageSelectionProperty.Value;
			}

			set
			{
				this.galleryImageSelectionProperty.Value = value;
			}
		}

		public bool IsProductInfoVisible
		{
			get
			{
				return this.isProductInfoVisibleProperty.Value;
			}

			set
			{
				this.isProductInfoVisibleProperty.Value = value;
			}
		}

		public ClothingGalleryImageContext SelectedGalleryImage
		{
			get
			{
				return this.selectedGalleryImageProperty.Value;
			}

			set
			{
				this.selectedGalleryImageProperty.Value = value;
			}
		}

		public Collection<ClothingColorVariantContext> Variants
		{
			get
			{
				return this.variants;
			}
		}

		#endregion

		#region Public Methods and Operators

		public void DoAddToCart()
		{
			this.OnAddToCart();
		}

		public void DoClear()
		{
			this.OnClear();
		}

		public void DoRemoveClothing()
		{
			this.OnRemoveClothing();
		}

		public void DoSelectNextImage()
		{
			this.OnSelectNextImage();
		}

		public void DoSelectPrevImage()
		{
			this.OnSelectPrevImage();
		}

		public void DoVisitShopSite()
		{
			this.OnVisitShopSite();
		}

		#endregion

		#region Methods

		protected virtual void OnSelectVariant(ClothingContext clothing)
		{
			// The delegate is copied to a local before the null check so that a handler removed
			// between the check and the call cannot turn it null; the other On* raisers follow the
			// same pattern.
			Action<ClothingContext> handler = this.SelectVariant;
			if (handler != null)
			{
				handler(clothing);
			}
		}

		private void OnAddToCart()
		{
			Action handler = this.AddToCart;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnClear()
		{
			Action handler = this.Clear;
			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>
		/// The bookmark id is reset to 0 and the look is refilled with just the current clothing,
		/// or left empty when Clothing is null, so a later bookmark lookup matches the new clothing
		/// instead of the old one.
		/// </summary>
		private void OnClothingChanged()
		{
			this.BookmarkToggleButton.BookmarkId = 0;
			this.BookmarkToggleButton.Look.Clothings.Clear();
			if (this.Clothing != null)
			{
				this.BookmarkToggleButton.Look.Clothings.Add(this.Clothing);
			}
		}

		private void OnRemoveClothing()
		{
			Action handler = this.RemoveClothing;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnSelectNextImage()
		{
			Action handler = this.SelectNextImage;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnSelectPrevImage()
		{
			Action handler = this.SelectPrevImage;
			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>
		/// Unwraps the variant so that listeners of SelectVariant get the clothing it stands for,
		/// not the variant item.
		/// </summary>
		private void OnSelectVariant(ClothingColorVariantContext variant)
		{
			this.OnSelectVariant(variant.Clothing);
		}

		private void OnVisitShopSite()
		{
			Action handler = this.VisitShopSite;
			if (handler != null)
			{
				handler();
			}
		}

		#endregion
	}
}
