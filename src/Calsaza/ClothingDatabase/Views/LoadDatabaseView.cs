/*
 * Scene view for the loading screen; besides its data context it only carries the inspector flag
 * that the mediator passes on as ContinueOnDatabaseError.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.ClothingDatabase.Views
{
    public class LoadDatabaseView : DataContextView<LoadDatabaseContext>
    {
        #region Public Fields

        [Tooltip("Indicates if execution should continue even if database reported an error")]
        public bool ContinueOnDatabaseError;

        #endregion
    }
}
