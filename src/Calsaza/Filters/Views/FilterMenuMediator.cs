/*
 * Builds the filter menu's data context from the filters model and turns menu actions into filter
 * signals. On registration it wraps each available filter whose check is a price, color or
 * material check in a settings context and a control context, leaves out filters with any other
 * check, and hands the list to a new menu context. RegisterContext and UnregisterContext attach
 * and detach handlers for the context's apply, clear, visibility and close events and for the
 * visibility-request and filters-changed signals. Applying pushes each control's edits into its
 * check, dispatches remove and add signals, dispatches the changed signal only when some check
 * changed, and closes the menu.
 */
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.Filters.Checks;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using Belterex.Catalog.Calsaza.Filters.Signals;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    /// <summary>
    ///   Mediator for <see cref="FilterMenuView" />.
    /// </summary>
    public class FilterMenuMediator : DataContextMediator<FilterMenuView, FilterMenuContext>
    {
        #region Public Properties

        /// <summary>
        ///   Signal for adding a filter.
        /// </summary>
        [Inject]
        public AddFilterSignal AddFilterSignal { get; set; }

        /// <summary>
        ///   Signal for clearing all filters.
        /// </summary>
        [Inject]
        public ClearFiltersSignal ClearFiltersSignal { get; set; }

        /// <summary>
        ///   Signal dispatched when the filter menu visibility has changed.
        /// </summary>
        [Inject]
        public FilterMenuVisibilityChangedSignal FilterMenuVisibilityChangedSignal { get; set; }

        /// <summary>
        ///   Signal for when filters were changed.
        /// </summary>
        [Inject]
        public FiltersChangedSignal FiltersChangedSignal { get; set; }

        /// <summary>
        ///   Model with the filters.
        /// </summary>
        [Inject]
        public FiltersModel FiltersModel { get; set; }

        /// <summary>
        ///   Signal for removing a filter.
        /// </summary>
        [Inject]
        public RemoveFilterSignal RemoveFilterSignal { get; set; }

        /// <summary>
        ///   Signal for setting the visibility of the filter menu.
        /// </summary>
        [Inject]
        public SetFilterMenuVisibilitySignal SetFilterMenuVisibilitySignal { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void OnRegister()
        {
            base.OnRegister();

            List<FilterControlContext> filters = new List<FilterControlContext>();
            foreach (FilterModel filterModel in this.FiltersModel.AvailableFilters)
            {
                // The name starts empty and the settings context starts null; if none of the type
                // tests below matches, settingsContext stays null and this filter is not shown in
                // the menu.
                string displayName = string.Empty;
                FilterSettingsContext settingsContext = null;

                // Create settings.
                PriceFilterCheck priceFilterCheck = filterModel.Check as PriceFilterCheck;
                // The three type tests run one after another without else, so if a check matched
                // more than one of them, the last match would set the name and settings context.
                if (priceFilterCheck != null)
                {
                    displayName = "Preis";
                    settingsContext = new PriceFilterContext(priceFilterCheck);
                }

                ColorFilterCheck colorFilterCheck = filterModel.Check as ColorFilterCheck;
                if (colorFilterCheck != null)
                {
                    displayName = "Farbe";
                    settingsContext = new ColorFilterSettingsContext(colorFilterCheck);
                }

                MaterialFilterCheck materialFilterCheck = filterModel.Check as MaterialFilterCheck;
                if (materialFilterCheck != null)
                {
                    displayName = "Material";
                    settingsContext = new MaterialFilterSettingsContext(materialFilterCheck);
                }

                if (settingsContext != null)
                {
                    // Any edit in this filter's settings calls OnSettingsChanged, which recomputes
                    // AnyFiltersActive across all filters of the menu.
                    settingsContext.SettingsChanged += this.OnSettingsChanged;
                    // IsOpen starts true only for filters already in the model's active Filters
                    // list.
                    filters.Add(new FilterControlContext(displayName, settingsContext) {FilterModel = filterModel, IsOpen = this.FiltersModel.Filters.Contains(filterModel)});
                }
            }

            this.Context = new FilterMenuContext(filters);
        }
        #endregion

        #region Methods

        /// <summary>
        ///   Register event listeners.
        /// </summary>
        /// <param name="context">Context to register.</param>
        protected override void RegisterContext(FilterMenuContext context)
        {
            base.RegisterContext(context);
            context.ApplyFilters += this.OnApplyFilters;
            context.ClearFilters += this.OnClearFilters;
            context.VisibilityChanged += this.OnVisibilityChanged;
            context.Close += this.OnClose;
            // Both signal listeners are added here and removed in UnregisterContext, so the
            // mediator reacts to them only while it holds a registered context.
            this.SetFilterMenuVisibilitySignal.AddListener(this.OnSetFilterMenuVisibility);
            this.FiltersChangedSignal.AddListener(this.OnFiltersChanged);
        }

        /// <summary>
        ///   Unregister event listeners.
        /// </summary>
        /// <param name="context">Context to unregister.</param>
        protected override void UnregisterContext(FilterMenuContext context)
        {
            base.UnregisterContext(context);
            context.ApplyFilters -= this.OnApplyFilters;
            context.ClearFilters -= this.OnClearFilters;
            context.VisibilityChanged -= this.OnVisibilityChanged;
            context.Close -= this.OnClose;
            this.SetFilterMenuVisibilitySignal.RemoveListener(this.OnSetFilterMenuVisibility);
            this.FiltersChangedSignal.RemoveListener(this.OnFiltersChanged);
        }

        /// <summary>
        ///   Event executed when the filters should be applied.
        /// </summary>
        private void OnApplyFilters()
        {
            // dataChanged becomes true if at least one ApplySettings call wrote new values into
            // its check; the loop never stops early, so every filter is applied.
            bool dataChanged = false;
            List<FilterModel> activeFilters = new List<FilterModel>();
            List<FilterModel> inactiveFilters = new List<FilterModel>();
            foreach (FilterControlContext filter in this.Context.Filters)
            {
                if (filter.Settings.ApplySettings())
                {
                    dataChanged = true;
                }

                // IsActive reflects the edited UI state, which OnSettingsChanged keeps current as
                // the user changes options, not the values just written to the check.
                if (filter.Settings.IsActive)
                {
                    activeFilters.Add(filter.FilterModel);
                }
                else
                {
                    inactiveFilters.Add(filter.FilterModel);
                }
            }

            // Remove filters.
            foreach (FilterModel inactiveFilter in inactiveFilters)
            {
                // Every inactive filter gets a remove and every active filter gets an add on each
                // apply, whether or not its state changed, and all removes are dispatched before
                // any add.
                this.RemoveFilterSignal.Dispatch(inactiveFilter);
            }

            // Add filters.
            foreach (FilterModel activeFilter in activeFilters)
            {
                this.AddFilterSignal.Dispatch(activeFilter);
            }

            // This mediator also listens to FiltersChangedSignal, so dispatching it runs
            // OnFiltersChanged here as well, which reloads every settings context from its check.
            if (dataChanged)
            {
                this.FiltersChangedSignal.Dispatch();
            }

            // Closing sets IsVisible to false, which reaches OnVisibilityChanged through the
            // context's property listener and dispatches the visibility-changed signal.
            this.OnClose();
        }

        /// <summary>
        ///   Event executed when filters should be cleared.
        /// </summary>
        private void OnClearFilters()
        {
            foreach (FilterControlContext filter in this.Context.Filters)
            {
                // ResetSettings clears the control's selection and writes a no-restriction value
                // into its check; it also raises SettingsChanged, so AnyFiltersActive is
                // recomputed. Unlike applying, clearing leaves the menu open.
                filter.Settings.ResetSettings();
                filter.IsOpen = false;
            }

            this.ClearFiltersSignal.Dispatch();
        }

        private void OnClose()
        {
            this.Context.IsVisible = false;
        }

        /// <summary>
        ///   Event executed when filters changed from external.
        /// </summary>
        private void OnFiltersChanged()
        {
            // Brings the menu in line with filters changed elsewhere: each settings context
            // reloads its UI state from its check, and IsOpen follows membership in the model's
            // active Filters list.
            foreach (FilterControlContext filter in this.Context.Filters)
            {
                filter.Settings.InitFromFilterCheck();
                filter.IsOpen = this.FiltersModel.Filters.Contains(filter.FilterModel);
            }
        }

        private void OnOpen()
        {
            foreach (FilterControlContext filter in this.Context.Filters)
            {
                // Reloading from the checks before showing the menu discards any edits that were
                // made earlier but never applied.
                filter.Settings.InitFromFilterCheck();
                filter.IsOpen = this.FiltersModel.Filters.Contains(filter.FilterModel);
            }

            this.Context.IsVisible = true;
        }

        private void OnSetFilterMenuVisibility(bool isVisible)
        {
            // Requests that match the current visibility return early, so an already open menu is
            // not reloaded and an already closed one is not closed again.
            if (isVisible == this.Context.IsVisible)
            {
                return;
            }

            if (isVisible)
            {
                this.OnOpen();
            }
            else
            {
                this.OnClose();
            }
        }

        private void OnSettingsChanged()
        {
            // True as soon as one filter reports active; with an empty filter list Any returns
            // false.
            this.Context.AnyFiltersActive = this.Context.Filters.Any(filter => filter.Settings.IsActive);
        }

        /// <summary>
        ///   Event triggered when the visibility of the filter menu changes.
        /// </summary>
        private void OnVisibilityChanged()
        {
            // Forwards the new visibility value, read from the context after the change.
            this.FilterMenuVisibilityChangedSignal.Dispatch(this.Context.IsVisible);
        }

        #endregion
    }
}
