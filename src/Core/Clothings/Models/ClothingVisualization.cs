using System;
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Data.Contours;
using Belterex.Catalog.Core.ClothingCombination.Data;

namespace Belterex.Catalog.Core.Clothings.Models
{
    /// <summary>
    /// Loaded visual data of a clothing with its parts.
    /// </summary>
    [Serializable]
    public class ClothingVisualization
    {
        // Properties

        public ClothingContour Contour { get; set; }

        public List<ClothingVisualizationPart> Parts { get; set; }

        public Texture Texture { get; set; }

        public ClothingTransition Transition { get; set; }
    }

    /// <summary>
    /// Visual data of one clothing part.
    /// </summary>
    public class ClothingVisualizationPart
    {
        // Properties

        public Texture Texture { get; set; }

        public ClothingContour Contour { get; set; }

        public ClothingContourData ContourData { get; set; }

        public string Name { get; set; }

        public bool IsBack { get; set; }
    }
}
