/*
 * Links category selection to the slideshow: whenever the category selection's visibility changes,
 * the call-to-action visibility is set to the opposite value. Listening starts in Init and ends in
 * Deinit, so changes outside that span have no effect.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.Slideshow.Signals;

namespace Belterex.Catalog.Calsaza.Slideshow.Bridges
{
	public class SlideshowCategorySelectionBridge : StrangeBridge
	{
		#region Properties

		[Inject]
		public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

		[Inject]
		public SetCallToActionVisibilitySignal SetCallToActionVisibilitySignal { get; set; }

		#endregion

		#region Protected Methods

		protected override void Deinit()
		{
			this.CategorySelectionVisibilityChangedSignal.RemoveListener(this.OnCategorySelectionVisibilityChanged);
		}

		protected override void Init()
		{
			this.CategorySelectionVisibilityChangedSignal.AddListener(this.OnCategorySelectionVisibilityChanged);
		}

		#endregion

		#region Private Methods

		private void OnCategorySelectionVisibilityChanged(bool isCategorySelectionVisible)
		{
			// For example, a selection becoming visible (true) dispatches false, hiding the call
			// to action.
			this.SetCallToActionVisibilitySignal.Dispatch(!isCategorySelectionVisible);
		}

		#endregion
	}
}
