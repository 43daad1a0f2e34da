/*
 * Applies the module's configured start category once the module has launched. If Settings names a
 * category, it selects that category and opens the clothing selection for it. AddOnce limits this
 * to the first launch dispatch.
 */
using Slash.Unity.StrangeIoC.Modules.Signals;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.ClothingSelection.Configs;
using Belterex.Catalog.Core.Looks.Signals;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Bridges
{
	public class ClothingSelectionSetupBridge : StrangeBridge
	{
		[Inject]
		public ChangeSelectedCategorySignal ChangeSelectedCategorySignal { get; set; }

		[Inject]
		public ModuleLaunchedSignal ModuleLaunchedSignal { get; set; }

		[Inject]
		public OpenClothingSelectionForCategorySignal OpenClothingSelectionForCategorySignal { get; set; }

		[Inject]
		public ClothingSelectionModule.Settings Settings { get; set; }

		protected override void Init()
		{
			this.ModuleLaunchedSignal.AddOnce(this.OnModuleLaunched);
		}

		private void OnModuleLaunched()
		{
			// A null InitialClothingCategory leaves both the category and the selection untouched.
			if (this.Settings.InitialClothingCategory != null)
			{
				// The look editor browses the start category too.
				this.ChangeSelectedCategorySignal.Dispatch(this.Settings.InitialClothingCategory);
				this.OpenClothingSelectionForCategorySignal.Dispatch(this.Settings.InitialClothingCategory);
			}
		}
	}
}
