using System;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    /// <summary>
    ///   Context for <see cref="FilterMenuView" />.
    /// </summary>
    public class FilterMenuContext : Context
    {
        #region Fields

        /// <summary>
        /// Backs AnyFiltersActive; the mediator sets it from the settings' active states so
        /// bindings can react to it.
        /// </summary>
        private readonly Property<bool> anyFiltersActiveProperty = new Property<bool>();

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The list is kept as given, not copied, so the mediator and bindings share the same
        /// filter contexts.
        /// </summary>
        public FilterMenuContext(List<FilterControlContext> filters)
        {
            this.Filters = filters;
            // Every change of IsVisible, from the mediator or from a binding, raises
            // VisibilityChanged; setting the same value again does not count as a change here.
            this.isVisibleProperty.ValueChanged += this.OnVisibilityChanged;
        }

        #endregion

        #region Public Events
        /// <summary>
        ///  Event called when the close button is called
        /// </summary>
        public event Action Close;

        /// <summary>
        ///  Triggers <see cref="Close"/>
        /// </summary>
        public void DoClose()
        {
            this.OnClose();
        }

        /// <summary>
        /// The handler is copied to a local first so a listener removed on another thread cannot
        /// leave a null delegate between the check and the call.
        /// </summary>
        private void OnClose()
        {
            Action handler = this.Close;

            if (handler != null)
            {
                handler();
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        ///   Whether any filters are active.
        /// </summary>
        public bool AnyFiltersActive
        {
            get
            {
                return this.anyFiltersActiveProperty.Value;
            }

            set
            {
                this.anyFiltersActiveProperty.Value = value;
            }
        }

        /// <summary>
        ///   The available filter categories.
        /// </summary>
        public List<FilterControlContext> Filters { get; private set; }

        /// <summary>
        ///   Whether the filter menu is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisibleProperty.Value;
            }

            set
            {
                this.isVisibleProperty.Value = value;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        ///   Event triggered when the filters should be applied in a client independent way.
        /// </summary>
        public event Action ApplyFilters;

        /// <summary>
        ///   Event triggered when the filters should be cleared in a client independent way.
        /// </summary>
        public event Action ClearFilters;

        /// <summary>
        ///   Event triggered when the visibility of the filter menu changes.
        /// </summary>
        public event Action VisibilityChanged;

        /// <summary>
        ///   Triggers <see cref="ApplyFilters" />.
        /// </summary>
        public void DoApplyFilters()
        {
            this.OnApplyFilters();
        }

        /// <summary>
        ///   Triggers <see cref="ClearFilters" />.
        /// </summary>
        public void DoClearFilters()
        {
            this.OnClearFilters();
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Triggers <see cref="VisibilityChanged" />.
        /// </summary>
        protected virtual void OnVisibilityChanged()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot make the call fail.
            Action handler = this.VisibilityChanged;

            if (handler != null)
            {
                handler();
            }
        }

        private void OnApplyFilters()
        {
            Action handler = this.ApplyFilters;

            if (handler != null)
            {
                handler();
            }
        }

        private void OnClearFilters()
        {
            Action handler = this.ClearFilters;

            if (handler != null)
            {
                handler();
            }
        }

        #endregion
    }
}
