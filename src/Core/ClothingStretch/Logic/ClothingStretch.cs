using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Contexts;
using Belterex.Catalog.Core.ClothingStretch.Utils;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;
using Slash.Unity.Common.Math;
using Slash.Math.Utils;

namespace Belterex.Catalog.Core.ClothingStretch.Logic
{
    /// <summary>
    /// Class containing logic for the stretching made available to the user.
    /// </summary>
    /// <remarks>Received its name from the StretchModifiers and is thus not calculation logic.</remarks>
    public class ClothingStretch
    {
        public ClothingStretch(RectangleI contourBounds, List<ClothingStretchContext> stretch, StretchEaseFunction easeFunction, float blendDistance)
        {
            // Modifiers come back null when there are no stretches, and every Apply and Undo then
            // returns the input unchanged.
            StretchModifiers = StretchContourLogic.CreateStretchModifiers(contourBounds, stretch, easeFunction, blendDistance);
        }

        public IList<StretchModifier> StretchModifiers { get; private set; }

        /// <summary>
        /// Apply the stretch modifiers to the underlying contour's points.
        /// </summary>
        public void Apply(ClothingContour contour)
        {
            StretchContourLogic.ApplyStretchModifiers(contour, StretchModifiers);
        }

        /// <summary>
        /// Apply the stretch modifiers to a single point.
        /// </summary>
        /// <param name="point"></param>
        public Vector2I Apply(Vector2I point)
        {
            if (StretchModifiers == null)
            {
                return point;
            }

            foreach (StretchModifier stretchModifier in StretchModifiers)
            {
                // Modifiers are applied in list order, each on the result of the previous one, so
                // order matters where areas overlap.
                point = stretchModifier.DisplaceVertex(stretchModifier.Bounds, point);
            }

            return point;
        }

        /// <summary>
        /// Apply the stretch modifiers to a single point.
        /// </summary>
        /// <param name="point"></param>
        public Vector2F Apply(Vector2F point)
        {
            if (StretchModifiers == null)
            {
                return point;
            }

            foreach (StretchModifier stretchModifier in StretchModifiers)
            {
                point = stretchModifier.DisplaceVertex(stretchModifier.Bounds, point);
            }

            return point;
        }

        /// <summary>
        /// Apply the stretch modifiers to a single point inverted.
        /// </summary>
        /// <param name="point"></param>
        public Vector2I Undo(Vector2I point)
        {
            if (StretchModifiers == null)
            {
                return point;
            }

            // Walks the modifiers in reverse so the last applied displacement is undone first.
            for (int i = StretchModifiers.Count - 1; i >= 0; i--)
            {
                StretchModifier stretchModifier = StretchModifiers[i];
                // The stretch value is looked up at the displaced point and its (1 + s) divided
                // out; the X result is truncated to int.
                point = stretchModifier.UndoDisplace(point);
            }

            return point;
        }
    }
}
