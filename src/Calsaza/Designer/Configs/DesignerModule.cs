/*
 * Assembles the designer scene. The constructor names the scene and registers its submodules along
 * with the bridges that connect them. It passes the initial category to category selection and the
 * sharing settings to the sharing module. MapBindings then gives ClothingSelectionModule the same
 * initial category across contexts. It also provides single instances of the look-actions and
 * share-button visibility signals, which OutfitMenuDesignerBridge dispatches and DesignerMediator
 * listens to. Finally it pairs DesignerView with DesignerMediator.
 */
using System;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.Bookmarks.Bridges;
using Belterex.Catalog.Calsaza.Bookmarks.Configs;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Configs;
using Belterex.Catalog.Calsaza.ClothingDetails.Configs;
using Belterex.Catalog.Calsaza.ClothingPreview.Configs;
using Belterex.Catalog.Calsaza.ClothingSelection.Bridges;
using Belterex.Catalog.Calsaza.ClothingSelection.Configs;
using Belterex.Catalog.Calsaza.Designer.Bridges;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Calsaza.Filters.Configs;
using Belterex.Catalog.Calsaza.Filters.Signals;
using Belterex.Catalog.Calsaza.LayerStack.Configs;
using Belterex.Catalog.Calsaza.LayerStack.Signals;
using Belterex.Catalog.Calsaza.Designer.Signals;
using Belterex.Catalog.Calsaza.LookEditor.Configs;
using Belterex.Catalog.Calsaza.LookPriceTags.Configs;
using Belterex.Catalog.Calsaza.LookPriceTags.Signals;
using Belterex.Catalog.Calsaza.NavigationBar.Configs;
using Belterex.Catalog.Core.Looks.Configs;
using Belterex.Catalog.Calsaza.OutfitMenu.Configs;
using Belterex.Catalog.Calsaza.ProductSelection.Configs;
using Belterex.Catalog.Core.Filters.Configs;
using Belterex.Catalog.Core.ClothingVariants.Configs;
using Belterex.Catalog.Core.Sharing.Configs;
using Belterex.Catalog.Calsaza.Sharing.Signals;
using Belterex.Catalog.Calsaza.Tuck.Configs;

namespace Belterex.Catalog.Calsaza.Designer.Configs
{
    public class DesignerModule : StrangeModule
    {
        #region Const

        /// <summary>
        /// Serializable so the values can be set outside code. Only SharingSettings is read in this
        /// module, when the sharing submodule is created.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public SharingModule.Settings SharingSettings;

            /// <summary>
            /// After the tap, the slideshow stage comes first; a category picked there opens the designer.
            /// </summary>
            public bool StartWithSlideshow;
        }
        #endregion

        #region Private

        /// <summary>
        /// Kept in a field so MapBindings can give ClothingSelectionModule the same category that
        /// the constructor gives to category selection.
        /// </summary>
        private readonly ClothingCategoryContext initialClothingCategory;

        #endregion

        #region Constructors

        public DesignerModule(Settings settings, ClothingCategoryContext initialClothingCategory)
        {
            this.initialClothingCategory = initialClothingCategory;

            this.SceneName = "Designer";

            this.AddSubModule<LookEditorModule>();
            this.AddSubModule<ClothingDetailsModule>();
            this.AddBridge<ClothingDetailsLooksBridge>();

            this.AddSubModule<LayerStackModule>();
            this.AddBridge<DesignerLayerStackBridge>();
            this.AddSubModule<FiltersUIModule>();
            // Category selection gets its starting category here, so it and clothing selection
            // begin from one value.
            this.AddSubModule<CategorySelectionModule>(
                new CategorySelectionModule
                {
                    SetupSettings = new CategorySelectionModule.Settings
                    {
                        InitialSelectedCategory = initialClothingCategory
                    }
                });
            this.AddBridge<CategorySelectionDesignerBridge>();
            this.AddSubModule<LookPriceTagsConfig>();
            this.AddSubModule<LookModule>();
            this.AddSubModule<ClothingVariantsConfig>();
            this.AddSubModule<ProductSelectionConfig>();
            this.AddBridge<ClothingSelectionDesignerBridge>();
            this.AddBridge<ClothingSelectionLooksBridge>();
            this.AddSubModule<ClothingSelectionModule>();
            this.AddSubModule<BookmarksUIConfig>();
            this.AddBridge<BookmarksProductSelectionBridge>();
            this.AddSubModule<OutfitMenuConfig>();
            this.AddBridge<OutfitMenuDesignerBridge>();
            this.AddSubModule<NavigationBarModule>();
            // Reads settings.SharingSettings, so a null settings argument throws a
            // NullReferenceException here.
            this.AddSubModule<SharingModule>(new SharingModule(settings.SharingSettings));
            this.AddSubModule<TuckUIModule>();
            this.AddSubModule<ClothingPreviewModule>();
            this.AddBridge<DesignerClothingPreviewBridge>();

        }

        #endregion

        #region StrangeModule

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            // CrossContext exposes this settings object to other contexts. ClothingSelectionModule
            // is added as a submodule and can therefore resolve it.
            injectionBinder.Bind<ClothingSelectionModule.Settings>().To(new ClothingSelectionModule.Settings { InitialClothingCategory = this.initialClothingCategory }).CrossContext();
            // ToSingleton makes every injection share one instance. Without it, the bridge's
            // Dispatch and the mediator's AddListener could land on different objects and
            // visibility changes would be lost.
            injectionBinder.Bind<SetLookActionsVisibilitySignal>().ToSingleton();
            injectionBinder.Bind<SetShareButtonVisibilitySignal>().ToSingleton();
        }

        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<DesignerView>().ToMediator<DesignerMediator>();
        }

        #endregion
    }
}
