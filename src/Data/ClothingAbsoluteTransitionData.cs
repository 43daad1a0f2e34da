/*
 * Serializable left and right transition points, marked obsolete in favour of Transition; warning
 * 618 is silenced around it.
 */
using System;
using Slash.Math.Algebra.Vectors;

#pragma warning disable 618
namespace Belterex.Catalog.Data
{
    [Serializable]
    [Obsolete("Use Transition instead")]
    public class ClothingAbsoluteTransitionData
    {
        public Vector2F TransitionPointLeft;

        public Vector2F TransitionPointRight;
    }
}
#pragma warning restore 618
