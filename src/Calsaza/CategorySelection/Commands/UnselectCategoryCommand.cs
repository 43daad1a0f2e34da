/*
 * Clears the selected category in the shared model and announces this with a null category, so
 * listeners of the selection signal must accept null.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;

namespace Belterex.Catalog.Calsaza.CategorySelection.Commands
{
    public class UnselectCategoryCommand : Command
    {
        [Inject]
        public CategorySelectedSignal CategorySelectedSignal { get; set; }

        [Inject]
        public CategorySelectionModel CategorySelectionModel { get; set; }

        public override void Execute()
        {
            // With nothing selected the command does nothing, so repeated unselects send no
            // signal.
            if (this.CategorySelectionModel.SelectedCategory == null)
            {
                return;
            }

            this.CategorySelectionModel.SelectedCategory = null;
            this.CategorySelectedSignal.Dispatch(null);
        }
    }
}
