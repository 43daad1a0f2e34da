/*
 * Connects the clothing detail context to the app's signals and services. User actions raised by
 * the context are dispatched as signals, and signals about the current clothing and gallery image
 * are written back into the context. RegisterContext and UnregisterContext subscribe and
 * unsubscribe the same set of handlers. SetClothing is the single path that swaps the shown
 * clothing: it rebuilds the variants, the bookmark id and the gallery buttons, and it runs
 * coroutines that unload the old clothing's gallery textures and load the new ones one by one from
 * the asset bundle service.
 */
namespace Belterex.Catalog.Calsaza.ClothingDetails.Views
{
	using System.Collections;
	using System.Linq;

	using UnityEngine;

	using Slash.Unity.DataBind.Core.Data;
	using Slash.Unity.DataBind.StrangeIoC;

	using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;
	using Belterex.Catalog.Core.Bookmarks.Services;
	using Belterex.Catalog.Core.Bookmarks.Signals;
	using Belterex.Catalog.Core.Bookmarks.Utils;
	using Belterex.Catalog.Core.Carts.Signals;
	using Belterex.Catalog.Core.ClothingDetails.Models;
	using Belterex.Catalog.Core.ClothingDetails.Signals;
	using Belterex.Catalog.Core.ClothingVariants.Signals;
	using Belterex.Catalog.Core.Clothings.Contexts;
	using Belterex.Catalog.Core.Clothings.Services;
	using Belterex.Catalog.Core.Looks.Signals;
	using Belterex.Catalog.Core.Network.Signals;

	public class ClothingDetailsMediator : DataContextMediator<ClothingDetailsView, ClothingDetailsContext>
	{
		#region Fields

		/// <summary>
		/// Handle of the running gallery load, kept so that SetClothing can stop it before
		/// switching to another clothing.
		/// </summary>
		private Coroutine loadGalleryImagesCoroutine;

		#endregion

		#region Public Properties

		[Inject]
		public AddClothingToCartSignal AddClothingToCartSignal { get; set; }

		[Inject]
		public BookmarksService BookmarksService { get; set; }

		[Inject]
		public ChangeClothingVariantSignal ChangeClothingVariantSignal { get; set; }

		[Inject]
		public ClearClothingDetailsSignal ClearClothingDetailsSignal { get; set; }

		[Inject]
		public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public ClothingDetailsClothingChangedSignal ClothingDetailsClothingChangedSignal { get; set; }

		[Inject]
		public ClothingDetailsModel ClothingDetailsModel { get; set; }

		[Inject]
		public OpenUrlSignal OpenUrlSignal { get; set; }

		[Inject]
		public RemoveBookmarkSignal RemoveBookmarkSignal { get; set; }

		[Inject]
		public RemoveClothingSignal RemoveClothingSignal { get; set; }

		[Inject]
		public SaveClothingAsBookmarkSignal SaveClothingAsBookmarkSignal { get; set; }

		[Inject]
		public SelectClothingGalleryImageSignal SelectClothingGalleryImageSignal { get; set; }

		[Inject]
		public SelectedClothingGalleryImageChangedSignal SelectedClothingGalleryImageChangedSignal { get; set; }

		[Inject]
		public SelectNextClothingGalleryImageSignal SelectNextClothingGalleryImageSignal { get; set; }

		[Inject]
		public SelectPrevClothingGalleryImageSignal SelectPrevClothingGalleryImageSignal { get; set; }

		#endregion

		#region Public Methods and Operators

		public override void OnRegister()
		{
			base.OnRegister();

			var context = new ClothingDetailsContext();
			context.GalleryImageSelection = new ClothingGalleryImageSelectionContext();
			this.Context = context;
		}

		#endregion

		#region Methods

		protected override void RegisterContext(ClothingDetailsContext context)
		{
			base.RegisterContext(context);

			context.RemoveClothing += this.OnRemoveClothing;
			context.SelectNextImage += this.OnSelectNextImage;
			context.SelectPrevImage += this.OnSelectPrevImage;
			context.GalleryImageSelection.Select += this.OnSelectGalleryImage;
			context.Clear += this.OnClear;
			context.VisitShopSite += this.OnVisitShopSite;
			context.SelectVariant += this.OnSelectClothingVariant;
			context.BookmarkToggleButton.ToggleBookmark += this.OnToggleBookmark;
			context.AddToCart += this.OnAddToCart;

			// The initial state is copied from the model before the signal listeners are added.
			// Since a fresh context has no clothing, SetClothing returns early only when the model
			// holds no clothing either.
			context.SelectedGalleryImage = this.ClothingDetailsModel.GalleryImage;
			this.SetClothing(this.ClothingDetailsModel.Clothing);

			this.ClothingDetailsClothingChangedSignal.AddListener(this.OnClothingDetailsClothingChanged);
			this.SelectedClothingGalleryImageChangedSignal.AddListener(this.OnSelectedClothingGalleryImageChanged);
		}

		protected override void UnregisterContext(ClothingDetailsContext context)
		{
			base.UnregisterContext(context);

			context.RemoveClothing -= this.OnRemoveClothing;
			context.SelectNextImage -= this.OnSelectNextImage;
			context.SelectPrevImage -= this.OnSelectPrevImage;
			context.GalleryImageSelection.Select -= this.OnSelectGalleryImage;
			context.Clear -= this.OnClear;
			context.VisitShopSite -= this.OnVisitShopSite;
			context.SelectVariant -= this.OnSelectClothingVariant;
			context.BookmarkToggleButton.ToggleBookmark -= this.OnToggleBookmark;
			context.AddToCart -= this.OnAddToCart;

			this.ClothingDetailsClothingChangedSignal.RemoveListener(this.OnClothingDetailsClothingChanged);
			this.SelectedClothingGalleryImageChangedSignal.RemoveListener(this.OnSelectedClothingGalleryImageChanged);
		}

		/// <summary>
		/// Runs as a coroutine that loads each gallery image in order and waits for one to finish
		/// before requesting the next. Images that already have a texture are skipped, so running
		/// it again for the same clothing only fetches what is missing.
		/// </summary>
		private IEnumerator LoadClothingGalleryImages(ClothingContext clothing)
		{
			if (clothing == null || clothing.Gallery == null || clothing.Gallery.Images == null)
			{
				yield break;
			}
			foreach (ClothingGalleryImageContext galleryImageContext in clothing.Gallery.Images)
			{
				if (galleryImageContext.Texture != null)
				{
					// Already loaded.
					continue;
				}
				Texture galleryImageTexture = null;
				string assetName = galleryImageContext.AssetName;
				// The callback stores the texture in a local, which is read once the load yields
				// back; if the callback is never called, the local stays null and a warning is
				// logged instead.
				yield return this.ClothingAssetBundleService.LoadGalleryImage(
					clothing.Config,
					assetName,
					texture =>
						{
							galleryImageTexture = texture;
						}, null);
				if (galleryImageTexture != null)
				{
					galleryImageContext.Texture = galleryImageTexture;

					// Update image aspect ratio.
					if (galleryImageContext.AspectRatio <= 0f)
					{
						// Multiplying by 1f makes this float division; integer division would
						// truncate, so 800 by 1200 would give 0 instead of about 0.667. Only a
						// ratio that is not yet positive is overwritten.
						galleryImageContext.AspectRatio = galleryImageTexture.width * 1f / galleryImageTexture.height;
					}
				}
				else
				{
					Debug.LogWarningFormat(
						"Texture for gallery image '{0}' of clothing '{1}' not found",
						assetName,
						clothing.Identifier);
				}
			}
		}

		/// <summary>
		/// It has no yield return, so it finishes inside the StartCoroutine call that starts it and
		/// clears every gallery texture of the given clothing at once.
		/// </summary>
		private IEnumerator UnloadClothingGalleryImages(ClothingContext clothing)
		{
			if (clothing == null || clothing.Gallery == null || clothing.Gallery.Images == null)
			{
				yield break;
			}
			foreach (ClothingGalleryImageContext galleryImageContext in clothing.Gallery.Images)
			{
				galleryImageContext.Texture = null;
			}
			yield break;
		}

		private void OnAddToCart()
		{
			this.AddClothingToCartSignal.Dispatch(this.Context.Clothing);
		}

		private void OnClear()
		{
			this.ClearClothingDetailsSignal.Dispatch();
		}

		private void OnClothingDetailsClothingChanged(ClothingContext clothing)
		{
			this.SetClothing(clothing);
		}

		private void OnRemoveClothing()
		{
			var clothing = this.Context.Clothing;
			if (clothing == null)
			{
				Debug.LogWarning("No clothing shown in clothing details, can't remove");
				return;
			}

			this.RemoveClothingSignal.Dispatch(clothing);
		}

		private void OnSelectClothingVariant(ClothingContext clothing)
		{
			this.ChangeClothingVariantSignal.Dispatch(clothing);
		}

		private void OnSelectedClothingGalleryImageChanged(ClothingGalleryImageContext image)
		{
			// Guards against a null Context, leaving the selection unchanged.
			if (this.Context == null)
			{
				// Not shown, skip.
				return;
			}
			this.Context.SelectedGalleryImage = image;
		}

		/// <summary>
		/// Dispatches the gallery image wrapped by the pressed button rather than the button
		/// itself.
		/// </summary>
		private void OnSelectGalleryImage(ClothingGalleryImageButtonContext image)
		{
			this.SelectClothingGalleryImageSignal.Dispatch(image.Image);
		}

		private void OnSelectNextImage()
		{
			this.SelectNextClothingGalleryImageSignal.Dispatch();
		}

		private void OnSelectPrevImage()
		{
			this.SelectPrevClothingGalleryImageSignal.Dispatch();
		}

		/// <summary>
		/// Removal clears the id at once. Saving sets the id only when the callback delivers the
		/// new bookmark id, so until then BookmarkId keeps its previous value.
		/// </summary>
		private void OnToggleBookmark()
		{
			if (this.Context.BookmarkToggleButton.IsLookBookmarked)
			{
				this.RemoveBookmarkSignal.Dispatch(this.Context.BookmarkToggleButton.BookmarkId);
				this.Context.BookmarkToggleButton.BookmarkId = 0;
			}
			else
			{
				var parameters = new SaveClothingAsBookmarkParams
				{
					Clothing = this.Context.Clothing,
					Callback = bookmarkId =>
						{
							// The callback captures this mediator and writes into whichever
							// context is current when it runs.
							this.Context.BookmarkToggleButton.BookmarkId = bookmarkId;
						}
				};
				this.SaveClothingAsBookmarkSignal.Dispatch(parameters);
			}
		}

		private void OnVisitShopSite()
		{
			var clothing = this.Context.Clothing;
			if (clothing == null)
			{
				Debug.LogWarning("No clothing shown in clothing details, can't visit shop site");
				return;
			}
			// Clothing without a shop URL only logs a warning, so OpenUrlSignal never receives an
			// empty or null URL.
			if (string.IsNullOrEmpty(clothing.Config.Url))
			{
				Debug.LogWarningFormat("Clothing {0} has no shop url", clothing.Name);
				return;
			}
			this.OpenUrlSignal.Dispatch(clothing.Config.Url);
		}

		private void SetClothing(ClothingContext clothing)
		{
			// Setting the same clothing again changes nothing, so gallery textures that are
			// already loaded are not unloaded and fetched again.
			if (clothing == this.Context.Clothing)
			{
				// Already set.
				return;
			}
			// The previous clothing's gallery loading is stopped, so it does not refill what is
			// unloaded. Unload must start before Context.Clothing is replaced, since it reads the
			// current value.
			if (this.loadGalleryImagesCoroutine != null)
			{
				this.StopCoroutine(this.loadGalleryImagesCoroutine);
			}
			this.StartCoroutine(this.UnloadClothingGalleryImages(this.Context.Clothing));

			this.Context.Clothing = clothing;
			// This lookup runs after Clothing is set, because by then the context's change handler
			// has refilled the look with the new clothing and reset the id to 0.
			this.Context.BookmarkToggleButton.BookmarkId =
				this.BookmarksService.Bookmarks.FindBookmark(this.Context.BookmarkToggleButton.Look);
			this.Context.Variants.Clear();
			// Variant items are rebuilt from scratch on each change, and each new item is hooked
			// by the context's collection observer when it is added.
			ClothingContext[] variantClothings = this.ClothingContextService.FindClothingVariants(clothing).ToArray();
			foreach (ClothingContext variantClothing in variantClothings)
			{
				this.Context.Variants.Add(
					new ClothingColorVariantContext { Clothing = variantClothing, Color = variantClothing.Color });
			}

			// Setup gallery image buttons.
			this.Context.GalleryImageSelection.ImageButtons.Clear();
			// One button is added per gallery image. Clothing with no gallery or no image list
			// ends up with no buttons, and LoadClothingGalleryImages also exits at once for it.
			if (clothing != null && clothing.Gallery != null && clothing.Gallery.Images != null)
			{
				foreach (ClothingGalleryImageContext galleryImageContext in clothing.Gallery.Images)
				{
					this.Context.GalleryImageSelection.ImageButtons.Add(
						new ClothingGalleryImageButtonContext { Image = galleryImageContext });
				}
			}

			// Load gallery images.
			this.loadGalleryImagesCoroutine = this.StartCoroutine(this.LoadClothingGalleryImages(clothing));

			// Show clothing gallery by default.
			this.Context.IsProductInfoVisible = false;
		}

		#endregion
	}
}
