/*
 * Stores the requested visibility of the category selection in the shared model and announces the
 * change, and skips both when the value is unchanged.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;

namespace Belterex.Catalog.Calsaza.CategorySelection.Commands
{
    public class SetCategorySelectionVisibilityCommand : Command
    {
        [Inject]
        public CategorySelectionModel CategorySelectionModel { get; set; }

        [Inject]
        public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

        /// <summary>
        /// Filled from the value dispatched with the signal that is bound to this command.
        /// </summary>
        [Inject]
        public bool IsVisible { get; set; }

        public override void Execute()
        {
            if (this.CategorySelectionModel.IsVisible == this.IsVisible)
            {
                return;
            }

            // Model first, then signal, so listeners that read the model see the new value.
            this.CategorySelectionModel.IsVisible = this.IsVisible;
            this.CategorySelectionVisibilityChangedSignal.Dispatch(this.IsVisible);
        }
    }
}
