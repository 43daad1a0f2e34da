/*
 * Loaded visualization of a clothing: an overall contour, lighting anchor, texture and transition,
 * plus per-part textures, contours and shader vector blocks. Parts and each part's DataBlock are
 * created along with their objects. DataBlock can never be replaced, while Parts can be
 * reassigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Data.Contours;
using Belterex.Catalog.Core.ClothingCombination.Data;

namespace Belterex.Catalog.Core.Clothings.Models
{
    [Serializable]
    public class ClothingVisualization
    {
        // Properties

        public ClothingContour Contour { get; set; }

        public List<ClothingVisualizationPart> Parts { get; set; } = new List<ClothingVisualizationPart>();

        public Vector2F LightingAnchor { get; set; }

        public Texture Texture { get; set; }

        public ClothingTransition Transition { get; set; }
    }

    public class ClothingVisualizationPart
    {
        // Properties

        public Texture Texture { get; set; }

        public ClothingContour Contour { get; set; }

        public ClothingContourData ContourData { get; set; }

        public ClothingVisualizationDataBlock DataBlock { get; } = new ClothingVisualizationDataBlock();

        public string Name { get; set; }

        public bool IsBack { get; set; }
    }

    /// <summary>
    /// Shader vectors of one clothing part by property name (e.g. "_Size", "_Curl").
    /// </summary>
    public class ClothingVisualizationDataBlock
    {
        public Dictionary<string, Vector4> Vectors { get; } = new Dictionary<string, Vector4>();

        public void SetAll(IDictionary<string, Vector4> vectors)
        {
            foreach (var pair in vectors)
            {
                // Indexer assignment overwrites existing keys and keeps keys absent from the
                // input, so SetAll merges rather than replaces; e.g. an existing "_Size" plus an
                // input "_Curl" leaves both.
                this.Vectors[pair.Key] = pair.Value;
            }
        }
    }
}
