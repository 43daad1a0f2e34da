using System;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Filters.Signals
{
    /// <summary>
    /// Reports the filter menu's new visibility: true when shown, false when hidden.
    /// </summary>
    public class FilterMenuVisibilityChangedSignal : Signal<Boolean>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterMenuVisibilityChangedSignal"/> class.
        /// </summary>
        public FilterMenuVisibilityChangedSignal()
        {

        }

        #endregion
    }
}
