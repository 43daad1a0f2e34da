/*
 * Resolves overlaps between stacked clothing layers by stretching them horizontally. The layer
 * overload wraps each layer in a ClothingBody, runs the body solver and copies each body's
 * resulting stretch back to its layer. The body solver collects contacts between bodies, then for
 * SolverIterationCount rounds measures each contact's gap under the current stretches. For each
 * overlap it adds the correction to the constraints of both bodies, and it rebuilds each contacted
 * body's stretch so the next round measures against it.
 */
using System;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Presentation;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Contexts;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.ClothingStretch.Utils;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Core.ClothingCombination.Logic
{
    public class LookCollisionSolver
    {
        /// <summary>
        /// Optional; when null, no progress messages are produced.
        /// </summary>
        public Action<string> LogCallback { get; set; }
        
        /// <summary>
        /// These two are passed unchanged into every stretch built by CreateStretch;
        /// SolverIterationCount sets how many measure-and-correct rounds run, and with 0 no stretch
        /// is created.
        /// </summary>
        public StretchEaseFunction StretchEaseFunction;
        public float StretchBlendDistance = 0.5f;
        public int SolverIterationCount = 2;

        public IEnumerable<LookContact> Solve(IList<LookLayerContext> layers)
        {
            // Reset stretch values
            foreach (var layerContext in layers)
            {
                layerContext.Stretch = null;
            }

            // Create clothing bodies from layers
            var clothingBodies = new List<ClothingBody>();
            // Bodies are added in layer order, so index i of clothingBodies matches layers[i] when
            // stretches are copied back.
            var layerIndex = 0;
            foreach (var layerContext in layers)
            {
                // Torso stretch
                clothingBodies.Add(new ClothingBody
                {
                    Contour = layerContext.ContourTorso,
                    Transition = layerContext.Transition,
                    Stretchability = layerContext.Clothing.Stretchability,
                    DebugName = string.Format("Layer {0}", layerIndex)
                });

                layerIndex++;
            }

            var result = this.Solve(clothingBodies);

            // Apply stretch values to layers
            for (int i = 0; i < clothingBodies.Count; i++)
            {
                var body = clothingBodies[i];
                layers[i].Stretch = body.Stretch;
            }

            return result;
        }

        public IEnumerable<LookContact> Solve(IList<ClothingBody> clothingBodies)
        {
            // Find all contacts of bodies (order: from bottom to top)
            var contacts = new List<LookContact>();
            // Within one round, contacts see constraint changes made earlier in that round but not
            // new stretches, which are only rebuilt after every contact has been processed.
            for (int i = 0; i < clothingBodies.Count; i++)
            {
                contacts.AddRange(LookContactLogic.FindContacts(clothingBodies, i));
            }

            // Iterate, solving constraints for each contact
            for (int i = 0; i < SolverIterationCount; i++)
            {
                if (LogCallback != null)
                {
                    LogCallback(string.Format("Start look solver iteration {0}", i));
                }

                // Solve all contacts
                foreach (var contact in contacts)
                {
                    // Check if we have a overlap (negative gap)
                    float gapDistance = ComputeGapDistance(contact);
                    // A gap of zero or more means no overlap, so the contact's constraints stay
                    // unchanged.
                    if (gapDistance >= 0)
                    {
                        continue;
                    }

                    // We have a overlap -> update constraints
                    UpdateConstraints(contact, gapDistance);

                    if (LogCallback != null)
                    {
                        LogCallback(string.Format(
                            "Solved contact between '{0}' and '{1}' (side: {2}, gap: {3})",
                            contact.BottomBody.DebugName, contact.TopBody.DebugName, contact.LeftSide ? "left" : "right", gapDistance));
                    }
                }

                // Create stretches
                foreach (var contact in contacts)
                {
                    // A body shared by several contacts is rebuilt once per contact, each time
                    // from the same constraint list.
                    contact.BottomBody.Stretch = CreateStretch(contact.BottomBody);
                    contact.TopBody.Stretch = CreateStretch(contact.TopBody);
                }
            }

            // All contacts are returned whether or not any overlap was found.
            return contacts;
        }
        
        private ClothingStretch.Logic.ClothingStretch CreateStretch(ClothingBody body)
        {
            // A body without constraints gets no stretch, which covers bodies never involved in an
            // overlap.
            if (body.Constraints == null || body.Constraints.Count == 0)
            {
                return null;
            }

            var stretches = new List<ClothingStretchContext>();
            var clothingContour = body.Contour;
            var clothingCenterX = clothingContour.Center.X;
            foreach (var constraint in body.Constraints)
            {
                // Ignore zero stretch
                if (Math.Abs(constraint.Delta) < 0.001f)
                {
                    continue;
                }

                var contourPoint = constraint.ContourPoint;
                // Delta becomes a factor relative to the point's horizontal distance from the
                // contour center: center X 100, point X 140 and delta 4 give a stretch amount of
                // 0.1.
                var pointDistance = contourPoint.X - clothingCenterX;

                // Stretch amount scales in width
                var stretchAmount = constraint.Delta / pointDistance;

                // Relative height of the point within the contour bounds
                var pointHeight = (contourPoint.Y - clothingContour.Bounds.YMin);
                // The point's height as a fraction of the bounds: Y 50 with YMin 0 and height 200
                // gives 0.25.
                var stretchHeightRatio = pointHeight / clothingContour.Bounds.Size.Y;

                var stretch = new ClothingStretchContext
                {
                    StretchAmount = stretchAmount,
                    StretchHeightRatio = stretchHeightRatio,
                    LeftSide = constraint.LeftSide,
                    OriginalPoint = contourPoint
                };

                stretches.Add(stretch);
            }

            // Every constraint may have been skipped as near zero, in which case there is still no
            // stretch.
            if (stretches.Count <= 0)
            {
                return null;
            }

            return new ClothingStretch.Logic.ClothingStretch(
                clothingContour.Bounds,
                stretches,
                this.StretchEaseFunction,
                this.StretchBlendDistance);
        }

        /// <summary>
        /// Measures the gap along the transition direction after applying each body's current
        /// stretch, if any. With direction 1, a bottom X of 50 and a top X of 55 give -5, an
        /// overlap.
        /// </summary>
        private static float ComputeGapDistance(LookContact contact)
        {
            var topBody = contact.TopBody;
            var bottomBody = contact.BottomBody;
            var bottomPoint = bottomBody.Stretch == null
                ? contact.BottomContourPoint
                : bottomBody.Stretch.Apply(contact.BottomContourPoint);
            var topPoint = topBody.Stretch == null ? contact.TopContourPoint : topBody.Stretch.Apply(contact.TopContourPoint);
            return (bottomPoint.X - topPoint.X) * contact.TransitionDirectionX;
        }

        private static void UpdateConstraints(LookContact contact, float gapDistance)
        {
            var topBody = contact.TopBody;
            var bottomBody = contact.BottomBody;

            // Negative stretchability counts as 0; if both are 0, the correction is split evenly.
            var bottomStretchability = Math.Max(contact.BottomBody.Stretchability, 0);
            var topStretchability = Math.Max(contact.TopBody.Stretchability, 0);
            var stretchabilitySum = bottomStretchability + topStretchability;
            if (stretchabilitySum <= 0)
            {
                bottomStretchability = 1;
                topStretchability = 1;
                stretchabilitySum = 2;
            }

            // Update contour points (revert gap distance)
            float gapDistanceChangeX = -gapDistance * bottomStretchability / 1f / stretchabilitySum * contact.TransitionDirectionX;
            float topGapDistanceChangeX = gapDistance * topStretchability / 1f / stretchabilitySum  * contact.TransitionDirectionX;

            // Each contact creates its constraints once and keeps them, so later rounds add to the
            // same Delta instead of adding further constraints to the body.
            if (contact.BottomConstraint == null)
            {
                contact.BottomConstraint = new StretchConstraint
                {
                    ContourPoint = contact.BottomContourPoint,
                    LeftSide = contact.LeftSide
                };

                bottomBody.Constraints.Add(contact.BottomConstraint);
            }

            contact.BottomConstraint.Delta += gapDistanceChangeX;

            if (contact.TopConstraint == null)
            {
                contact.TopConstraint = new StretchConstraint
                {
                    ContourPoint = contact.TopContourPoint.ToVector2F(),
                    LeftSide = contact.LeftSide
                };

                topBody.Constraints.Add(contact.TopConstraint);
            }

            contact.TopConstraint.Delta += topGapDistanceChangeX;
        }
    }
}
