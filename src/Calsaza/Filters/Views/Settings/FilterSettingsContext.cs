/*
 * Shared base for the per-filter settings contexts: the untyped class holds the bindable IsActive
 * flag and the SettingsChanged event, and the generic class adds the typed check that a subclass
 * reads and writes. Subclasses call OnSettingsChanged after an edit; it first recomputes IsActive
 * through CheckActiveState and then notifies listeners, so a handler such as the menu mediator's
 * reads the updated flag.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Filters.Checks;

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
    /// <summary>
    /// Base class for all filter settings.
    /// </summary>
    public abstract class FilterSettingsContext : Context
    {
        #region Constructors and Destructors

        protected FilterSettingsContext()
        {
        }

        #endregion

        #region Public Properties

        public bool IsActive
        {
            get
            {
                return this.isActiveProperty.Value;
            }

            protected set
            {
                this.isActiveProperty.Value = value;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Event triggered when settings have changed.
        /// </summary>
        public event Action SettingsChanged;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Copies the edited UI state into the check and returns true only when at least one of the
        /// check's values changed.
        /// </summary>
        public abstract bool ApplySettings();

        /// <summary>
        /// Overwrites the UI state with the check's current values.
        /// </summary>
        public abstract void InitFromFilterCheck();

        /// <summary>
        /// Returns the UI to its no-restriction state and writes that state into the check right
        /// away.
        /// </summary>
        public abstract void ResetSettings();

        /// <summary>
        /// Triggers <see cref="SettingsChanged"/>.
        /// </summary>
        protected void OnSettingsChanged()
        {
            // IsActive is updated before the handlers run, because handlers read it.
            this.UpdateActiveState();
            Action handler = this.SettingsChanged;
            if (handler != null)
            {
                handler();
            }
        }

        protected abstract bool CheckActiveState();

        #endregion

        #region Methods

        private void UpdateActiveState()
        {
            this.IsActive = this.CheckActiveState();
        }

        #endregion

        #region Fields

        private readonly Property<bool> isActiveProperty = new Property<bool>();

        #endregion
    }

    /// <summary>
    /// Base class for all filter settings.
    /// </summary>
    public abstract class FilterSettingsContext<TCheck> : FilterSettingsContext where TCheck : FilterCheck
    {
        #region Fields

        /// <summary>
        /// The context writes directly into the check instance it was given; the mediator passes
        /// each filter model's own check, so applying settings changes that model's check.
        /// </summary>
        private readonly TCheck check;

        #endregion

        #region Constructors and Destructors

        public FilterSettingsContext(TCheck check)
        {
            this.check = check;
        }

        #endregion

        #region Properties

        protected TCheck Check
        {
            get
            {
                return this.check;
            }
        }

        #endregion
    }
}
