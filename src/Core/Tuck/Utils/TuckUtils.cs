using System;
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Utils;

namespace Belterex.Catalog.Core.Tuck.Utils
{
    public static class TuckUtils
    {
        #region Public Methods and Operators

        /// <summary>
        /// Checks, whether there is any type of clothing in the given look, which makes tucking available.
        /// Currently this returns true, if any clothing has a different amount of
        /// clothes below it for the tucked and untucked state.
        /// </summary>
        /// <param name="look"> Look. </param>
        /// <returns> Whether tucking is available. </returns>
        public static bool CheckTuckAvailabilityForLook(LookContext look)
        {
            // A missing look never allows tucking.
            if (look == null)
            {
                return false;
            }
            foreach (var clothing in look.Clothings)
            {
                var layerTuck = clothing.GetClothingLayer(true);
                // Example: a top with two garments below it when tucked but one when untucked
                // makes tucking available.
                int countLayerTuck = look.Clothings.Count(
                    otherClothing => otherClothing.GetClothingLayer(true) < layerTuck);

                var layerUntuck = clothing.GetClothingLayer(false);
                int countLayerUntuck = look.Clothings.Count(
                    otherClothing => otherClothing.GetClothingLayer(false) < layerUntuck);

                if (countLayerTuck != countLayerUntuck)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
