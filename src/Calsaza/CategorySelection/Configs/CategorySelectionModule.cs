using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Modules.Signals;
using Belterex.Catalog.Core.Filters.Configs;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.CategorySelection.Commands;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.Shuffling.Configs;

namespace Belterex.Catalog.Calsaza.CategorySelection.Configs
{
    /// <summary>
    /// Holds bindings for catalog selection UI.
    /// </summary>
    public class CategorySelectionModule : StrangeModule
    {
        /// <summary>
        /// Settings for the module.
        /// </summary>
        public class Settings
        {
            /// <summary>
            /// The initial selected category. Can be null.
            /// </summary>
            public ClothingCategoryContext InitialSelectedCategory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategorySelectionModule"/> class.
        /// </summary>
        public CategorySelectionModule()
        {
            // Scene for this module; filter bindings and the shuffle button come in through the sub modules.
            this.SceneName = "CategorySelection";
            this.AddSubModule<FiltersModule>();
            this.AddSubModule<ShufflingUIModule>();
        }

        /// <summary>
        /// Maps view bindings.
        /// </summary>
        /// <param name="mediationBinder">Mediation binder.</param>
        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<CatalogMenuView>().ToMediator<CatalogMenuMediator>();
            mediationBinder.BindView<CategorySelectionView>().ToMediator<CategorySelectionMediator>();
        }

        /// <summary>
        /// Maps command bindings.
        /// </summary>
        /// <param name="commandBinder">Command binder.</param>
        public override void MapBindings(ICommandBinder commandBinder)
        {
            // Each request signal runs its command, which updates the model and then dispatches
            // the matching notify signal.
            commandBinder.Bind<SetCategorySelectionVisibilitySignal>().To<SetCategorySelectionVisibilityCommand>();
            commandBinder.Bind<SelectCategorySignal>().To<SelectCategoryCommand>();
            commandBinder.Bind<UnselectCategorySignal>().To<UnselectCategoryCommand>();
        }

        /// <summary>
        /// Maps injection bindings.
        /// </summary>
        /// <param name="injectionBinder">Injection binder.</param>
        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            // One model shared across contexts so commands and views read the same selection and
            // visibility.
            injectionBinder.Bind<CategorySelectionModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<SetCategorySelectionVisibilitySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CategorySelectionVisibilityChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectCategorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnselectCategorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CategorySelectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CategorySelectionCanceledSignal>().ToSingleton().CrossContext();

            // Module settings arrive at setup; the settings object must be of type Settings or the
            // cast throws.
            injectionBinder.GetInstance<SetupModuleSignal>().AddListener(settingsObject =>
            {
                var settings = (Settings) settingsObject;
                var model = injectionBinder.GetInstance<CategorySelectionModel>();
                // Set directly on the model, so no selection signal is sent for the initial
                // category; null starts with none selected.
                model.SelectedCategory = settings.InitialSelectedCategory;
            });
        }

        /// <summary>
        /// Unmaps signals which are defined in a cross context scope.
        /// </summary>
        /// <param name="injectionBinder"></param>
        public override void UnmapCrossContextBindings(IInjectionBinder injectionBinder)
        {
            // Only these two cross-context signals are unbound here; the others stay bound.
            injectionBinder.Unbind<CategorySelectedSignal>();
            injectionBinder.Unbind<CategorySelectionCanceledSignal>();
        }
    }
}
