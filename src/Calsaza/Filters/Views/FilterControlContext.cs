/*
 * Bound data for one filter control. Name and Settings are fixed at construction, FilterModel can
 * be set afterwards, and IsOpen is observable for data binding. DoToggleVisibility flips IsOpen
 * first and then raises ToggleVisibility, so handlers already see the new state.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    public class FilterControlContext : Context
    {
        public event System.Action ToggleVisibility;

        private readonly Property<bool> isOpenProperty = new Property<bool>();

        public FilterControlContext(string name, FilterSettingsContext settings)
        {
            this.Name = name;
            this.Settings = settings;
        }

        public FilterModel FilterModel { get; set; }

        public bool IsOpen
        {
            get { return this.isOpenProperty.Value; }
            set { this.isOpenProperty.Value = value; }
        }

        public string Name { get; private set; }

        public FilterSettingsContext Settings { get; private set; }

        public void DoToggleVisibility()
        {
            // The flip comes before the event. For example, a closed control (false) becomes open
            // (true), and then listeners are notified.
            this.IsOpen = !this.IsOpen;
            this.OnToggleVisibility();
        }

        #region Methods

        private void OnToggleVisibility()
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot cause a null call.
            System.Action handler = this.ToggleVisibility;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion
    }
}
