/*
 * Stores a pair of contour point indices. IsSet treats only (0,0) as unset, so a transition with
 * start 0 and end 3 counts as set.
 */
using System;
using System.Runtime.Serialization;

namespace Belterex.Catalog.Data
{
    [DataContract, Serializable]
    public class ClothingTransitionData
    {
        #region Properties

        public bool IsSet
        {
            get { return StartContourPointIndex != 0 || EndContourPointIndex != 0; }
        }

        #endregion
		
        #region Fields

        [DataMember]
        public int EndContourPointIndex;

        [DataMember]
        public int StartContourPointIndex;

        #endregion
    }
}
