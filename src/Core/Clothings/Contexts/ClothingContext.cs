/*
 * Data-bindable view model of one clothing. It combines meta data fixed at construction with a
 * config assigned later. Setting Config derives the identifier, integer anchors and gallery image
 * contexts, so meta data must be present at construction for a gallery to exist. Text and number
 * getters fall back to empty strings, zero or black when meta data or config is missing. Name
 * falls back to the main clothing's name for sleeves.
 */
using System.Linq;
using Slash.Math.Algebra.Vectors;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Utils;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.Clothings.Contexts
{
    public class ClothingContext : Context
    {
        // Meta data

        private readonly ClothingMetaData metaData;

        // Properties

        public bool AllowSleeves
        {
            // && binds tighter than ||, so this is true when meta data allows sleeves or the
            // category's config is leg wear; e.g. null meta data with a leg-wear category still
            // gives true.
            get { return this.metaData != null && this.metaData.AllowSleeves || ( this.Category != null && this.Category.Config.IsLegWear ); }
        }

        public ClothingAnchorsContext Anchors
        {
            get { return this.anchorsProperty.Value; }
            set { this.anchorsProperty.Value = value; }
        }

        public string ArticleNumber
        {
            get { return this.metaData == null ? string.Empty : this.metaData.ArticleNumber; }
        }

        /// <summary>
        /// The category of the clothing.
        /// 
        /// Null if clothing belongs to no category.
        /// </summary>
        public ClothingCategoryContext Category
        {
            get { return this.categoryProperty.Value; }
            set { this.categoryProperty.Value = value; }
        }

        public UnityEngine.Color Color
        {
            get { return this.config == null ? UnityEngine.Color.black : this.config.Color; }
        }

        /// <summary>
        /// Config of the clothing.
        /// </summary>
        public Data.Clothing Config
        {
            get { return this.config; }
            set
            {
                this.config = value;
                // Identifier is refreshed on every assignment; assigning null resets it to an
                // empty string.
                this.Identifier = this.config == null ? string.Empty : this.config.Identifier;
                if (this.config != null) {
                    // Each assignment creates a new anchors object, rounding the config's float
                    // anchors to integers at ClothingContourUtils.PixelsPerUnit.
                    this.Anchors = new ClothingAnchorsContext {
                            PuppetAnchor = this.config.Anchors.PuppetAnchor.RoundToVector2I(ClothingContourUtils.PixelsPerUnit),
                            RailAnchor = this.config.Anchors.RailAnchor.RoundToVector2I(ClothingContourUtils.PixelsPerUnit),
                    };
                }
                else {
                    this.Anchors = null;
                }

                // Create gallery
                if (this.metaData != null && this.metaData.GalleryImages != null) {
                    this.Gallery = new ClothingGalleryContext {
                            Images = new Collection<ClothingGalleryImageContext>(this.metaData.GalleryImages.Select((galleryImage) => new ClothingGalleryImageContext(galleryImage)))
                    };
                }
                else {
                    this.Gallery = null;
                }
            }
        }

        public string Description
        {
            get { return this.metaData == null ? string.Empty : this.metaData.Description; }
        }

        public ClothingGalleryContext Gallery
        {
            get { return this.galleryProperty.Value; }
            set { this.galleryProperty.Value = value; }
        }

        public int Id
        {
            get { return this.idProperty.Value; }
            set { this.idProperty.Value = value; }
        }

        public string Identifier
        {
            get { return this.identifierProperty.Value; }
            set { this.identifierProperty.Value = value; }
        }
        
        /// <summary>
        /// IsLegWear and IsTopWear have no backing Property, unlike Anchors or Id, and AllowSleeves
        /// reads the category's config, not IsLegWear.
        /// </summary>
        public bool IsLegWear { get; set; }

        public bool IsTopWear { get; set; }

        /// <summary>
        /// Main clothing context if this is a sleeve.
        /// </summary>
        public ClothingContext MainClothing { get; set; }

        public string Material
        {
            get { return this.metaData == null ? string.Empty : this.metaData.Material; }
        }

        public string Name
        {
            get
            {
                // An empty meta data name counts as missing, so a sleeve with a blank name shows
                // its main clothing's name, resolved recursively through the MainClothing chain.
                if (this.metaData != null && !string.IsNullOrEmpty(this.metaData.Name)) {
                    return this.metaData.Name;
                }

                return this.MainClothing != null ? this.MainClothing.Name : string.Empty;
            }
        }

        public float Price
        {
            get { return this.metaData == null ? 0 : this.metaData.Price; }
        }

        public int Stretchability
        {
            get { return this.metaData == null ? 0 : this.metaData.Stretchability; }
        }

        // Fields

        private readonly Property<ClothingAnchorsContext> anchorsProperty =
                new Property<ClothingAnchorsContext>();

        private readonly Property<ClothingCategoryContext> categoryProperty =
                new Property<ClothingCategoryContext>();

        private readonly Property<ClothingGalleryContext> galleryProperty =
            new Property<ClothingGalleryContext>();

        private readonly Property<string> identifierProperty =
            new Property<string>();

        private readonly Property<int> idProperty =
            new Property<int>();

        private Data.Clothing config;

        // Constructors

        public ClothingContext(ClothingMetaData metaData)
        {
            // Meta data is fixed for the context's lifetime and may be null; each getter that
            // reads it checks for null first.
            this.metaData = metaData;
        }

        // Methods

        public override string ToString()
        {
            // Id is not derived from the config; it stays 0 until set.
            return string.Format("ClothingContext [Id: {0}, Identifier: {1}]", this.Id, this.Identifier);
        }
    }
}
