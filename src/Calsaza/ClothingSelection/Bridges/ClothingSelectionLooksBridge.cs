/*
 * Forwards each clothing picked in the selection to the looks feature by redispatching it as an
 * AddClothingSignal. The listener is attached in Init and removed in Deinit.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Bridges
{
	public class ClothingSelectionLooksBridge : StrangeBridge
	{
		[Inject]
		public AddClothingSignal AddClothingSignal { get; set; }

		[Inject]
		public ClothingSelectedSignal ClothingSelectedSignal { get; set; }

		protected override void Deinit()
		{
			this.ClothingSelectedSignal.RemoveListener(this.OnClothingSelected);
		}

		protected override void Init()
		{
			this.ClothingSelectedSignal.AddListener(this.OnClothingSelected);
		}

		private void OnClothingSelected(ClothingContext clothing)
		{
			// The clothing is passed on as received, with no checks.
			this.AddClothingSignal.Dispatch(clothing);
		}
	}
}
