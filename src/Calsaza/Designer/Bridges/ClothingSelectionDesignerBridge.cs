/*
 * Keeps product selection and category selection from showing together. Whenever category
 * selection's visibility changes, product selection is set to the opposite; for example, it is
 * hidden when categories are shown.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
	public class ClothingSelectionDesignerBridge : StrangeBridge
	{
		[Inject]
		public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

		[Inject]
		public SetProductSelectionVisibilitySignal SetProductSelectionVisibilitySignal { get; set; }

		protected override void Deinit()
		{
			base.Deinit();
			// Removing the listener here stops visibility changes from reaching this bridge after
			// teardown.
			this.CategorySelectionVisibilityChangedSignal.RemoveListener(this.OnCategorySelectionVisibilityChanged);
		}

		protected override void Init()
		{
			base.Init();
			this.CategorySelectionVisibilityChangedSignal.AddListener(this.OnCategorySelectionVisibilityChanged);
		}

		private void OnCategorySelectionVisibilityChanged(bool isCategorySelectionVisible)
		{
			this.SetProductSelectionVisibilitySignal.Dispatch(!isCategorySelectionVisible);
		}
	}
}
