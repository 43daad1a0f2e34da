/*
 * Bindable state of one category button: the category it shows and whether it is highlighted. It
 * raises a Select event when the view calls DoSelect.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CategoryButtonContext : Context
    {
        private readonly Property<ClothingCategoryContext> categoryProperty = new Property<ClothingCategoryContext>();

        private readonly Property<bool> isSelectedProperty = new Property<bool>();

        public ClothingCategoryContext Category
        {
            get { return this.categoryProperty.Value; }
            set { this.categoryProperty.Value = value; }
        }

        public bool IsSelected
        {
            get { return this.isSelectedProperty.Value; }
            set { this.isSelectedProperty.Value = value; }
        }

        /// <summary>
        /// Passes the button itself, so a list of buttons can tell which one fired and update the
        /// highlight on the others.
        /// </summary>
        public event Action<CategoryButtonContext> Select;

        public void DoSelect()
        {
            this.OnSelect();
        }

        private void OnSelect()
        {
            var handler = this.Select;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
