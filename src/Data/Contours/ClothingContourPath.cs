/*
 * Describes a stretch of a closed contour by start and end point indices, where the stretch may
 * wrap past the last point back to zero, and removes one such stretch from another. Indices are
 * folded into [0, count) before cutting. The public CutOut splits a wrapping cut-out range into
 * plain ranges, the private instance CutOut splits this path the same way, and the static CutOut
 * subtracts one plain range from another, with pieces meeting at zero joined again. GetVertices
 * and the point getters read contour lists with the same wrapping.
 */
namespace Belterex.Catalog.Data.Contours
{
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

    [Serializable]
    public class ClothingContourPath
    {
    #region Constructors

        /// <summary>
        /// Copies both indices, so later edits to either path don't affect the other.
        /// </summary>
        public ClothingContourPath(ClothingContourPath clothingContourPath)
        {
            this.StartContourIndex = clothingContourPath.StartContourIndex;
            this.EndContourIndex = clothingContourPath.EndContourIndex;
        }

        public ClothingContourPath()
        {
        }

    #endregion

    #region Public Methods

        /// <summary>
        /// Returns what remains of this path after removing pathToCutOut on a ring of
        /// contourPointCount points. With 10 points, a cut-out from 8 to 2 wraps, so [8, 10) is
        /// removed first and then [0, 2) from each remaining piece. A cut-out whose start and end
        /// fold to the same index also takes the wrapping branch, removing [start, count) and then
        /// [0, start).
        /// </summary>
        public IEnumerable<ClothingContourPath> CutOut(ClothingContourPath pathToCutOut, int contourPointCount)
        {
            int cutOutPathStart;
            int cutOutPathEnd;
            pathToCutOut.GetPositiveClampedIndices(out cutOutPathStart, out cutOutPathEnd, contourPointCount);
            if (cutOutPathStart < cutOutPathEnd)
            {
                return this.CutOut(cutOutPathStart, cutOutPathEnd, contourPointCount);
            }

            // Cut out path wraps around, so cut out the part up to the end first and the part from zero afterwards.
            IEnumerable<ClothingContourPath> remainingPaths = this.CutOut(cutOutPathStart, contourPointCount, contourPointCount);
            // A cut-out ending at index 0 has nothing before zero to remove, and CutOut(0, 0, ...)
            // would throw because the start must be below the end.
            if (cutOutPathEnd > 0)
            {
                // SelectMany defers this second cut until the result is enumerated.
                remainingPaths = remainingPaths.SelectMany(path => path.CutOut(0, cutOutPathEnd, contourPointCount));
            }
            return remainingPaths;
        }

        /// <summary>
        /// Value equality on the two indices; the runtime types must match, so a subclass instance
        /// never equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((ClothingContourPath) obj);
        }

        /// <summary>
        /// Adding the count before the modulo lets negative indices down to -count reach the list,
        /// so -1 picks the last point.
        /// </summary>
        public T GetEndPoint<T>(IList<T> contourPoints)
        {
            return contourPoints[(this.EndContourIndex + contourPoints.Count) % contourPoints.Count];
        }

        /// <summary>
        /// unchecked lets the multiply by 397 wrap on overflow instead of throwing under checked
        /// arithmetic; it hashes the same two fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (this.EndContourIndex * 397) ^ this.StartContourIndex;
            }
        }

        /// <summary>
        /// Uses the same wrapping as GetEndPoint, applied to StartContourIndex.
        /// </summary>
        public T GetStartPoint<T>(IList<T> contourPoints)
        {
            return contourPoints[(this.StartContourIndex + contourPoints.Count) % contourPoints.Count];
        }

        /// <summary>
        /// Yields points from start to end with both ends included, wrapping past the end of the
        /// list. With 5 points, start 3 and end 1 give items 3, 4, 0, 1. Equal indices, such as 2
        /// and 2, give the whole ring 2, 3, 4, 0, 1 and then 2 again. Being an iterator, it folds
        /// the indices only when enumeration starts.
        /// </summary>
        public IEnumerable<T> GetVertices<T>(IList<T> vertices)
        {
            int indexStart = (this.StartContourIndex + vertices.Count) % vertices.Count;
            int indexEnd = (this.EndContourIndex + vertices.Count) % vertices.Count;

            if (indexStart < indexEnd)
            {
                for (int index = indexStart; index <= indexEnd; index++)
                {
                    yield return vertices[index];
                }
            }
            else
            {
                for (int index = indexStart; index < vertices.Count; index++)
                {
                    yield return vertices[index];
                }
                for (int index = 0; index <= indexEnd; index++)
                {
                    yield return vertices[index];
                }
            }
        }

        public override string ToString()
        {
            return string.Format("StartContourIndex: {0}, EndContourIndex: {1}", this.StartContourIndex, this.EndContourIndex);
        }

    #endregion

    #region Properties

        /// <summary>
        /// Indices are stored as given: CutOut and the point readers fold them against the count
        /// passed in, so -1 and count - 1 name the same point there, but not for Equals or
        /// GetHashCode.
        /// </summary>
        public int EndContourIndex;
        public int StartContourIndex;

    #endregion

    #region Methods

        protected bool Equals(ClothingContourPath other)
        {
            return this.EndContourIndex == other.EndContourIndex && this.StartContourIndex == other.StartContourIndex;
        }

        /// <summary>
        /// Removes the plain range [cutOutPathStart, cutOutPathEnd) from this path, whose own range
        /// may wrap. For example, a path from 7 to 3 over 10 points is split into [7, 10) and [0,
        /// 3); with a cut from 4 to 6 these give 7..0 and 0..3, which the join below merges back
        /// into 7..3.
        /// </summary>
        private IEnumerable<ClothingContourPath> CutOut(int cutOutPathStart, int cutOutPathEnd, int contourPointCount)
        {
            if (cutOutPathStart >= cutOutPathEnd)
            {
                throw new ArgumentException("Cut out start index has to be smaller than cut out end index", "cutOutPathStart");
            }
            if (contourPointCount <= 0)
            {
                throw new ArgumentException("Contour point count has to be bigger than zero", "contourPointCount");
            }

            int contourPathStart;
            int contourPathEnd;
            this.GetPositiveClampedIndices(out contourPathStart, out contourPathEnd, contourPointCount);
            if (contourPathStart < contourPathEnd)
            {
                return CutOut(contourPathStart, contourPathEnd, cutOutPathStart, cutOutPathEnd, contourPointCount);
            }

            // Contour path wraps around, so handle the part up to the end and the part from zero separately.
            List<ClothingContourPath> firstPaths =
                CutOut(contourPathStart, contourPointCount, cutOutPathStart, cutOutPathEnd, contourPointCount).ToList();
            // A path ending at index 0 has no part after the wrap, and CutOut(0, 0, ...) would
            // throw.
            if (contourPathEnd <= 0)
            {
                return firstPaths;
            }

            List<ClothingContourPath> secondPaths =
                CutOut(0, contourPathEnd, cutOutPathStart, cutOutPathEnd, contourPointCount).ToList();

            // Join the paths which meet at index zero.
            if (firstPaths.Count > 0 && firstPaths[firstPaths.Count - 1].EndContourIndex == 0 && secondPaths.Count > 0 &&
                secondPaths[0].StartContourIndex == 0)
            {
                // The first half's last piece ended at count, stored as 0 after the modulo, so it
                // is extended to the end of the second half's first piece, and that piece is
                // dropped.
                firstPaths[firstPaths.Count - 1] = new ClothingContourPath
                {
                    StartContourIndex = firstPaths[firstPaths.Count - 1].StartContourIndex,
                    EndContourIndex = secondPaths[0].EndContourIndex
                };
                secondPaths.RemoveAt(0);
            }

            // Pieces before the wrap come first; both lists are already materialized by ToList.
            return firstPaths.Concat(secondPaths);
        }

        /// <summary>
        /// Folds both indices into [0, count): negatives get the count added until they are
        /// non-negative, then the modulo folds large values, so with 10 points -13 becomes 7 and 23
        /// becomes 3.
        /// </summary>
        private void GetPositiveClampedIndices(out int startIndex, out int endIndex, int contourPointCount)
        {
            startIndex = this.StartContourIndex;
            while (startIndex < 0)
            {
                startIndex += contourPointCount;
            }
            startIndex %= contourPointCount;

            endIndex = this.EndContourIndex;
            while (endIndex < 0)
            {
                endIndex += contourPointCount;
            }
            endIndex %= contourPointCount;
        }

        /// <summary>
        /// Subtracts the plain range [cutOutPathStart, cutOutPathEnd) from [contourPathStart,
        /// contourPathEnd), where contourPathEnd may equal the count. It yields the piece before
        /// the cut and the piece after it, each only when non-empty, with indices taken modulo the
        /// count, so an end equal to the count comes out as 0. Being an iterator, it runs its
        /// argument checks only on enumeration.
        /// </summary>
        private static IEnumerable<ClothingContourPath> CutOut(
            int contourPathStart,
            int contourPathEnd,
            int cutOutPathStart,
            int cutOutPathEnd,
            int contourPointCount)
        {
            if (contourPathStart < 0)
            {
                throw new ArgumentException("Contour start index is negative", "contourPathStart");
            }
            if (contourPathEnd < 0)
            {
                throw new ArgumentException("Contour end index is negative", "contourPathEnd");
            }
            if (contourPathStart >= contourPathEnd)
            {
                throw new ArgumentException("Contour start index has to be smaller than contour end index", "contourPathStart");
            }
            if (cutOutPathStart < 0)
            {
                throw new ArgumentException("Cut out start index is negative", "cutOutPathStart");
            }
            if (cutOutPathEnd < 0)
            {
                throw new ArgumentException("Cut out end index is negative", "cutOutPathEnd");
            }
            if (cutOutPathStart >= cutOutPathEnd)
            {
                throw new ArgumentException("Cut out start index has to be smaller than cut out end index", "cutOutPathStart");
            }
            if (contourPointCount <= 0)
            {
                throw new ArgumentException("Contour point count has to be bigger than zero", "contourPointCount");
            }

            // Part before the cut out.
            int firstStart = Math.Min(contourPathStart, cutOutPathStart);
            // Clipping to the cut start keeps what lies before the cut; a cut starting before the
            // contour leaves this empty, so contour [5, 8) with cut [1, 3) gives [1, 1).
            int firstEnd = Math.Min(contourPathEnd, cutOutPathStart);

            // Part after the cut out.
            int secondStart = Math.Max(contourPathStart, cutOutPathEnd);
            // Clipping to the cut end keeps what lies after the cut, so contour [1, 3) with cut
            // [5, 8) gives the empty [8, 8).
            int secondEnd = Math.Max(contourPathEnd, cutOutPathEnd);

            // Equal positions modulo the count mean the part after the cut runs up to the end and
            // the part before starts at zero, so two such parts form one stretch across the wrap.
            if (firstStart < firstEnd && secondStart < secondEnd && firstStart % contourPointCount == secondEnd % contourPointCount)
            {
                // Both parts are connected over the end of the contour.
                yield return new ClothingContourPath
                {
                    StartContourIndex = secondStart % contourPointCount,
                    EndContourIndex = firstEnd % contourPointCount
                };
            }
            else
            {
                // Reached when a piece is empty or the pieces don't meet across the wrap. In
                // contrast, contour [0, 10) with cut [3, 5) on 10 points meets, giving the single
                // path 5 to 3 instead of [0, 3) and [5, 10).
                if (firstStart < firstEnd)
                {
                    yield return new ClothingContourPath
                    {
                        StartContourIndex = firstStart % contourPointCount,
                        EndContourIndex = firstEnd % contourPointCount
                    };
                }
                if (secondStart < secondEnd)
                {
                    yield return new ClothingContourPath
                    {
                        StartContourIndex = secondStart % contourPointCount,
                        EndContourIndex = secondEnd % contourPointCount
                    };
                }
            }
        }

    #endregion
    }
}
