/*
 * Keeps the navigation bar's bound context in step with the category selection panel, the outfit
 * menu and the look being edited. Button events from the context become signals: the toggles
 * dispatch the opposite of the model's current visibility, and add-to-cart dispatches
 * AddEditingLookToCartSignal. Visibility-changed signals are copied into the context, and when one
 * panel turns visible the mediator asks the other to hide, so opening one closes the other.
 * Clothing added or removed, and a change of editing look, recompute whether the add-to-cart
 * button shows. Handlers added in RegisterContext are removed again in UnregisterContext.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Slash.Unity.StrangeIoC.Modules.Signals;
using Belterex.Catalog.Calsaza.NavigationBar.Models;
using Belterex.Catalog.Calsaza.OutfitMenu.Models;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;

namespace Belterex.Catalog.Calsaza.NavigationBar.Views {

	public class NavigationBarMediator : DataContextMediator<NavigationBarView, NavigationBarContext> {
		#region Properties

		[Inject]
		public AddEditingLookToCartSignal AddEditingLookToCartSignal { get; set; }

		[Inject]
		public CategorySelectionModel CategorySelectionModel { get; set; }

		[Inject]
		public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

		[Inject]
		public ClothingAddedSignal ClothingAddedSignal { get; set; }
		
		[Inject]
		public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public ModuleSetupSignal ModuleSetupSignal { get; set; }

		[Inject]
		public NavigationBarModel NavigationBarModel { get; set; }

		[Inject]
		public OutfitMenuModel OutfitMenuModel { get; set; }

		[Inject]
		public OutfitMenuVisibilityChangedSignal OutfitMenuVisibilityChangedSignal { get; set; }

		[Inject]
		public SetCategorySelectionVisibilitySignal SetCategorySelectionVisibilitySignal { get; set; }

		[Inject]
		public SetOutfitMenuVisibilitySignal SetOutfitMenuVisibilitySignal { get; set; }

		#endregion


		#region Methods
		
		/// <summary>
		/// SetupContext runs before any subscription so the context already reflects the models and
		/// the current look before the first event arrives. Every subscription here needs a
		/// matching removal in UnregisterContext.
		/// </summary>
		protected override void RegisterContext(NavigationBarContext context) {
			SetupContext(context);

			context.ToggleCategorySelection += OnToggleCategorySelection;
			context.ToggleOutfitMenu += OnToggleOutfitMenu;
			context.AddToCart += OnAddToCart;

			// On ModuleSetupSignal the whole context is re-read from the models and the service
			// through SetupContext.
			ModuleSetupSignal.AddListener(OnModuleSetup);
			OutfitMenuVisibilityChangedSignal.AddListener(OnOutfitMenuVisibilityChanged);
			CategorySelectionVisibilityChangedSignal.AddListener(OnCategorySelectionVisibilityChanged);
			EditingLookChangedSignal.AddListener(OnEditingLookChanged);

			ClothingAddedSignal.AddListener(OnClothingAdded);
			ClothingRemovedSignal.AddListener(OnClothingRemoved);
		}

		/// <summary>
		/// Removes the same handlers that RegisterContext added, one for one. A handler left out
		/// here would keep writing to Context after the context is unregistered.
		/// </summary>
		protected override void UnregisterContext(NavigationBarContext context) {
			context.ToggleCategorySelection -= OnToggleCategorySelection;
			context.ToggleOutfitMenu -= OnToggleOutfitMenu;
			context.AddToCart -= OnAddToCart;

			ModuleSetupSignal.RemoveListener(OnModuleSetup);
			OutfitMenuVisibilityChangedSignal.RemoveListener(OnOutfitMenuVisibilityChanged);
			CategorySelectionVisibilityChangedSignal.RemoveListener(OnCategorySelectionVisibilityChanged);
			EditingLookChangedSignal.RemoveListener(OnEditingLookChanged);

			ClothingAddedSignal.RemoveListener(OnClothingAdded);
			ClothingRemovedSignal.RemoveListener(OnClothingRemoved);
		}

		private void OnAddToCart() {
			AddEditingLookToCartSignal.Dispatch();
		}

		/// <summary>
		/// Example: the category panel opens (true), so IsCategorySelectionVisible becomes true and
		/// SetOutfitMenuVisibilitySignal(false) is sent. If the outfit menu was open,
		/// SetOutfitMenuVisibilityCommand sets the model to false and dispatches the changed signal
		/// with false. OnOutfitMenuVisibilityChanged then clears its flag and dispatches nothing
		/// more, because isVisible is false.
		/// </summary>
		private void OnCategorySelectionVisibilityChanged(bool isVisible) {
			Context.IsCategorySelectionVisible = isVisible;

			if (isVisible) {
				SetOutfitMenuVisibilitySignal.Dispatch(false);
			}
		}
		
		/// <summary>
		/// The look and clothing arguments are ignored. The button state is recomputed from the
		/// service's current look instead.
		/// </summary>
		private void OnClothingAdded(LookContext look, ClothingContext clothing) {
			Context.ShowAddToCartButton = ShouldShowAddToCartButton();
		}

		private void OnClothingRemoved(LookContext look, ClothingContext clothing) {
			Context.ShowAddToCartButton = ShouldShowAddToCartButton();
		}

		private void OnEditingLookChanged(LookContext look) {
			Context.ShowAddToCartButton = ShouldShowAddToCartButton();
		}

		private void OnModuleSetup() {
			SetupContext(Context);
		}

		private void OnOutfitMenuVisibilityChanged(bool isVisible) {
			Context.IsOutfitMenuVisible = isVisible;

			if (isVisible) {
				SetCategorySelectionVisibilitySignal.Dispatch(false);
			}
		}

		/// <summary>
		/// Inverts the model's value rather than the context's, because the model is what
		/// SetOutfitMenuVisibilityCommand and its category counterpart compare against. Example:
		/// model false dispatches true.
		/// </summary>
		private void OnToggleCategorySelection() {
			SetCategorySelectionVisibilitySignal.Dispatch(!CategorySelectionModel.IsVisible);
		}

		private void OnToggleOutfitMenu() {
			SetOutfitMenuVisibilitySignal.Dispatch(!OutfitMenuModel.IsVisible);
		}

		private void SetupContext(NavigationBarContext context) {
			context.ShowCatalogButton = NavigationBarModel.ShowCatalogButton;
			context.ShowOutfitMenuButton = NavigationBarModel.ShowOutfitMenuButton;
			context.ShowAddToCartButton = ShouldShowAddToCartButton();
			context.IsCategorySelectionVisible = CategorySelectionModel.IsVisible;
			context.IsOutfitMenuVisible = OutfitMenuModel.IsVisible;
		}

		/// <summary>
		/// True only when there is a look, its Clothings collection is not null, and it holds at
		/// least one item. A null look, null clothings or an empty collection all hide the button.
		/// </summary>
		private bool ShouldShowAddToCartButton() {
			return ClothingSelectionService.Look != null && ClothingSelectionService.Look.Clothings != null && ClothingSelectionService.Look.Clothings.Count > 0;
		}
		#endregion
	}
}
