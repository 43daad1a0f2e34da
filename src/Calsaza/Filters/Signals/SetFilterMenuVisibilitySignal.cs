using System;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Filters.Signals
{
    /// <summary>
    /// Asks the filter menu to show with true or hide with false.
    /// </summary>
    public class SetFilterMenuVisibilitySignal : Signal<Boolean>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFilterMenuVisibilitySignal"/> class.
        /// </summary>
        public SetFilterMenuVisibilitySignal()
        {
            
        }

        #endregion
    }
}
