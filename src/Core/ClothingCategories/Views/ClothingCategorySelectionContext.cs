/*
 * Backs a category picker. It holds the selectable category contexts, the selected index, the
 * category that index points at, and the categories split into pages of six buttons. The index
 * drives the selection: setting it directly, through the next or previous methods, or via a
 * button's Select event recomputes SelectedCategory. Each change of that category raises the
 * CategoryChanged event and then CategoryChangedTrigger. Any index outside the list, including -1,
 * selects no category. The pages and their buttons are built once, in the constructor.
 */
using System;
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Core.ClothingCategories.Views {
    /// <summary>
    /// Context for <see cref="ClothingCategorySelectionView"/>.
    /// </summary>
    public class ClothingCategorySelectionContext : Context {

        #region Fields

        /// <summary>
        /// This starts as an empty collection. The constructor replaces it before any change
        /// handler is attached, so that replacement fires nothing.
        /// </summary>
        private readonly Property<Collection<ClothingCategoryContext>> availableCategoriesProperty = new Property<Collection<ClothingCategoryContext>>(new Collection<ClothingCategoryContext>());

        private readonly Property<bool> canChangeSelectedCategoryProperty = new Property<bool>();

        /// <summary>
        /// Invoked right after the CategoryChanged event on each SelectedCategory change.
        /// </summary>
        private readonly DataTrigger categoryChangedTrigger = new DataTrigger();

        private readonly Property<Collection<ClothingCategorySelectionPageContext>> categoryPagesProperty = new Property<Collection<ClothingCategorySelectionPageContext>>(new Collection<ClothingCategorySelectionPageContext>());

        private readonly Property<ClothingCategoryContext> selectedCategoryProperty = new Property<ClothingCategoryContext>();

        /// <summary>
        /// -1 means no selection. The parameterless constructor starts at 0, which with no
        /// categories also gives no category.
        /// </summary>
        private readonly Property<int> selectedIndexProperty = new Property<int>(-1);

        private readonly Property<ClothingCategorySelectionPageContext> selectedPageProperty = new Property<ClothingCategorySelectionPageContext>();

        #endregion

        #region Events

        /// <summary>
        /// Notifies listeners that the selected category changed.
        /// </summary>
        public event Action CategoryChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ClothingCategorySelectionContext()
            : this(new ClothingCategoryContext[0], 0) {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="categories"></param>
        /// <param name="initialSelectedIndex"></param>
        public ClothingCategorySelectionContext(IEnumerable<ClothingCategoryContext> categories,
                                                int initialSelectedIndex) {
            // Set properties.
            this.availableCategoriesProperty.Value = new Collection<ClothingCategoryContext>(categories);
            // Index and category are set before the ValueChanged handlers are attached, so the
            // initial selection raises neither CategoryChanged nor the trigger.
            // UpdateSelectedCategory is called directly to fill SelectedCategory.
            this.selectedIndexProperty.Value = initialSelectedIndex;
            this.UpdateSelectedCategory();

            // Register for property change events.
            this.selectedIndexProperty.ValueChanged += this.OnSelectedIndexChanged;
            // Together these form the chain: an index change runs UpdateSelectedCategory, and the
            // resulting category change runs OnSelectedCategoryChanged.
            this.selectedCategoryProperty.ValueChanged += this.OnSelectedCategoryChanged;
            this.availableCategoriesProperty.ValueChanged += this.OnAvailableCategoriesChanged;


            // Create category pages.
            var pages = new List<ClothingCategorySelectionPageContext>();
            // With six buttons per page, 14 categories give pages of 6, 6 and 2, starting at
            // category indexes 0, 6 and 12.
            int buttonsPerPage = 6;
            ClothingCategorySelectionPageContext page = null;
            for (int i = 0; i < this.availableCategoriesProperty.Value.Count; i++) {
                ClothingCategoryContext category = this.availableCategoriesProperty.Value[i];

                // A new page starts at every multiple of six, including 0, so page is set before
                // the first button is added.
                if (i % buttonsPerPage == 0) {
                    page = new ClothingCategorySelectionPageContext();
                    pages.Add(page);
                }

                var categoryButton = new ClothingCategoryButtonContext { Category = category };
                // Each button reports back through OnSelectCategory. This context never
                // unsubscribes these handlers.
                categoryButton.Select += this.OnSelectCategory;
                page.CategoryButtons.Add(categoryButton);
            }

            // CategoryPages must be filled before PageSelection is created, because the selection
            // is built over categoryPagesProperty's collection.
            this.CategoryPages = new Collection<ClothingCategorySelectionPageContext>(pages);

            this.PageSelection = new ContextSelection<ClothingCategorySelectionPageContext>(
                                                                                            this.categoryPagesProperty.Value,
                                                                                            this.selectedPageProperty);
            // With no categories there are no pages, and SelectedPage stays null.
            if (this.CategoryPages.Count > 0) {
                this.SelectedPage = this.CategoryPages[0];
            }
        }

        #endregion

        #region Properties

        public Collection<ClothingCategoryContext> AvailableCategories {
            get { return this.availableCategoriesProperty.Value; }
            private set { this.availableCategoriesProperty.Value = value; }
        }

        /// <summary>
        /// Stored for bindings only; the Do* methods here do not check it.
        /// </summary>
        public bool CanChangeSelectedCategory {
            get { return this.canChangeSelectedCategoryProperty.Value; }
            set { this.canChangeSelectedCategoryProperty.Value = value; }
        }

        /// <summary>
        /// Triggered when the value of <see cref="SelectedCategory"/> changed.
        /// </summary>
        public DataTrigger CategoryChangedTrigger {
            get { return this.categoryChangedTrigger; }
        }

        public Collection<ClothingCategorySelectionPageContext> CategoryPages {
            get { return this.categoryPagesProperty.Value; }
            set { this.categoryPagesProperty.Value = value; }
        }

        public ContextSelection<ClothingCategorySelectionPageContext> PageSelection { get; private set; }

        /// <summary>
        /// Returns the currently selected category.
        /// </summary>
        public ClothingCategoryContext SelectedCategory {
            get { return this.selectedCategoryProperty.Value; }
            private set { this.selectedCategoryProperty.Value = value; }
        }

        /// <summary>
        /// Returns the selected index.
        /// </summary>
        public int SelectedIndex {
            get { return this.selectedIndexProperty.Value; }
            set { this.selectedIndexProperty.Value = value; }
        }

        public ClothingCategorySelectionPageContext SelectedPage {
            get { return this.selectedPageProperty.Value; }
            set { this.selectedPageProperty.Value = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Selects the specified category.
        /// </summary>
        public void DoSelectCategory(ClothingCategoryContext category) {
            // If IndexOf returns a value outside 0 to Count-1, such as -1, UpdateSelectedCategory
            // selects no category.
            this.SelectedIndex = this.AvailableCategories.IndexOf(category);
        }

        /// <summary>
        /// Selects the next category.
        /// </summary>
        public void DoSelectNextCategory() {
            int count = this.AvailableCategories.Count;
            if (count == 0) {
                return;
            }

            // Wraps around: with 5 categories, index 4 goes to 0, and -1 (no selection) also goes
            // to 0.
            this.SelectedIndex = (this.SelectedIndex + 1) % count;
        }

        /// <summary>
        /// Selects the previous category.
        /// </summary>
        public void DoSelectPrevCategory() {
            int count = this.AvailableCategories.Count;
            if (count == 0) {
                return;
            }

            // Adding count keeps the result non-negative. With 5 categories, index 0 gives
            // (0-1+5)%5 = 4, and -1 gives (-1-1+5)%5 = 3.
            this.SelectedIndex = (this.SelectedIndex - 1 + count) % count;
        }

        /// <summary>
        /// The index itself is kept when the list is replaced, so it may then point at a different
        /// category or at none.
        /// </summary>
        private void OnAvailableCategoriesChanged() {
            this.UpdateSelectedCategory();
        }

        private void OnCategoryChanged() {
            Action handler = this.CategoryChanged;
            if (handler != null) {
                handler();
            }
        }

        private void OnSelectCategory(ClothingCategoryButtonContext categoryButton) {
            this.DoSelectCategory(categoryButton.Category);
        }

        /// <summary>
        /// The event fires first, then the data-binding trigger.
        /// </summary>
        private void OnSelectedCategoryChanged() {
            this.OnCategoryChanged();
            this.CategoryChangedTrigger.Invoke();
        }

        private void OnSelectedIndexChanged() {
            this.UpdateSelectedCategory();
        }

        private void UpdateSelectedCategory() {
            // The range check comes before indexing. With 3 categories, indexes 0 to 2 select a
            // category, while -1 or 3 give null.
            this.SelectedCategory = this.SelectedIndex < 0 || this.SelectedIndex >= this.AvailableCategories.Count
                                        ? null : this.AvailableCategories[this.SelectedIndex];
        }

        #endregion

    }
}
