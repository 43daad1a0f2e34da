/*
 * Configures the clothing selection module. It registers the setup, product selection and filters
 * bridges and the product selection submodule, binds the shared model and the signals, and routes
 * the open, open-for-category and update signals to their commands.
 */
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Calsaza.ClothingSelection.Bridges;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.ClothingSelection.Commands;
using Belterex.Catalog.Calsaza.ClothingSelection.Models;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Configs;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Configs
{
	public class ClothingSelectionModule : StrangeModule
	{
		public class Settings
		{
			/// <summary>
			/// When this is null, the setup bridge opens nothing at launch.
			/// </summary>
			public ClothingCategoryContext InitialClothingCategory;
		}

		public ClothingSelectionModule()
		{
			this.AddBridge<ClothingSelectionSetupBridge>();
			this.AddSubModule<ProductSelectionConfig>();
			this.AddBridge<ClothingSelectionProductSelectionBridge>();
			this.AddBridge<ClothingSelectionFiltersBridge>();
		}

		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// A single model instance is shared by the commands and bridges, which depend on its
			// stored unfiltered list.
			injectionBinder.Bind<ClothingSelectionModel>().ToSingleton();

			// These two signals are cross-context so that designer bridges outside this module can
			// open a category and hear selections. ClothingsChangedSignal stays local to this
			// module.
			injectionBinder.Bind<OpenClothingSelectionForCategorySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClothingSelectedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClothingsChangedSignal>().ToSingleton();
		}

		public override void MapBindings(ICommandBinder commandBinder)
		{
			commandBinder.Bind<OpenClothingSelectionForCategorySignal>().To<OpenClothingSelectionForCategoryCommand>();
			commandBinder.Bind<OpenClothingSelectionSignal>().To<OpenClothingSelectionCommand>();
			commandBinder.Bind<UpdateClothingSelectionSignal>().To<UpdateClothingSelectionCommand>();
		}
	}
}
