/*
 * View whose single field lets sub category buttons include categories without visible clothing.
 */
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CategorySelectionView : DataContextView<CategorySelectionContext>
    {
        public bool ShowEmptyCategories;
    }
}
