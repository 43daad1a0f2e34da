/*
 * A signal carrying one bool that says whether the look action controls are shown.
 * DesignerMediator copies it into DesignerContext.AreLookActionsVisible.
 */
using System;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Designer.Signals
{
    public class SetLookActionsVisibilitySignal : Signal<Boolean>
    {
        #region Constructors

        public SetLookActionsVisibilitySignal()
        {

        }

        #endregion
    }
}
