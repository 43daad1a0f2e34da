/*
 * Holds the catalog menu's bindable state: whether the menu and its filter menu are visible and
 * whether any filter is active. It turns view commands into the Cancel and OpenFilterMenu events.
 * A mediator writes the flags and listens to the events. The nested shuffle button context is
 * created together with this context.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Calsaza.Shuffling.Views;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CatalogMenuContext : Context
    {
        private readonly Property<bool> anyFiltersActiveProperty = new Property<bool>();

        private readonly Property<bool> isFilterMenuVisibleProperty = new Property<bool>();

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        /// <summary>
        /// Created in the initializer and never replaced, since the property has no setter, so
        /// handlers attached to its Shuffle event stay on the same instance.
        /// </summary>
        private readonly Property<ShuffleButtonContext> shuffleButtonProperty =
            new Property<ShuffleButtonContext>(new ShuffleButtonContext());

        public bool AnyFiltersActive
        {
            get { return this.anyFiltersActiveProperty.Value; }
            set { this.anyFiltersActiveProperty.Value = value; }
        }

        public bool IsFilterMenuVisible
        {
            get { return this.isFilterMenuVisibleProperty.Value; }
            set { this.isFilterMenuVisibleProperty.Value = value; }
        }

        public bool IsVisible
        {
            get { return this.isVisibleProperty.Value; }
            set { this.isVisibleProperty.Value = value; }
        }

        public ShuffleButtonContext ShuffleButton
        {
            get { return this.shuffleButtonProperty.Value; }
        }

        public event Action Cancel;

        public event Action OpenFilterMenu;

        /// <summary>
        /// Called from the bound view; if no handler is attached, nothing happens.
        /// </summary>
        public void DoCancel()
        {
            this.OnCancel();
        }

        public void DoOpenFilterMenu()
        {
            this.OnOpenFilterMenu();
        }

        private void OnCancel()
        {
            // The delegate is copied to a local before the null check, so removing a handler
            // between the check and the call cannot cause a null invocation.
            var handler = this.Cancel;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnOpenFilterMenu()
        {
            var handler = this.OpenFilterMenu;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
