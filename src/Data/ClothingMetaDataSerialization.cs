/*
 * Converts clothing meta data between text and ClothingMetaData objects. Reading tries JSON first,
 * using one lazily created Newtonsoft serializer that skips null and default values. Only when
 * that returns nothing or throws a serialization exception is the text parsed as a SharpConfig
 * configuration, and LoadMetaData then fills a fresh object from it. The public writer produces
 * indented JSON only, and it refuses data whose parts still carry contour objects. The
 * configuration reader and SaveMetaData use matching defaults through the ConfigurationUtils
 * helpers, so keys left out on save read back as the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SharpConfig;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Data
{
    public static class ClothingMetaDataSerialization
    {
        #region Constants

        /// <summary>
        /// Setting names looked up inside individual sections; several sections reuse literals such
        /// as "Part" and "AssetName", which is fine because each lookup is scoped to one section.
        /// </summary>
        private const string AnchorsPuppetAnchorKey = "PuppetAnchor";

        private const string AnchorsRailAnchorKey = "RailAnchor";

        private const string PartAssetNameKey = "AssetName";

        private const string PartNameKey = "Name";

        private const string PartOffsetKey = "Offset";

        private const string PartScaleKey = "Scale";

        private const string ThumbnailKey = "Thumbnail";

        private const string UrlKey = "Url";

        #region GalleryImage Section

        private const string GalleryImageSectionKey = "GalleryImage";

        private const string GalleryImageAssetNameKey = "AssetName";

        #endregion

        #region Clothing Data

        private const string ClothingMainClothingKey = "MainClothing";

        private const string ClothingColorKey = "Color";

        private const string ClothingPriceKey = "Price";

        private const string ClothingIsIgnoredKey = "IsIgnored";

        private const string ClothingStretchabilityKey = "Stretchability";

        private const string ClothingMaterialKey = "Material";

        private const string ClothingNameKey = "Name";

        private const string ClothingDescriptionKey = "Description";

        private const string ClothingCategoryKey = "Category";

        #endregion

        #region Part Section

        private const string PartSectionKey = "Part";

        private const string PartIsBackKey = "IsBack";

        private const string TransitionPointStartIndexKey = "TransitionPointStartIndex";

        private const string TransitionPointEndIndexKey = "TransitionPointEndIndex";

        #endregion

        #region Contour Section

        private const string ContourPartKey = "Part";

        #endregion

        #region Open Path Section
        private const string OpenPathPartKey = "Part";
        #endregion

        #endregion

        #region Static Fields

        /// <summary>
        /// Created on first read and then shared by every call. On reading, JSON members that are
        /// absent leave whatever the ClothingMetaData constructors and field initializers set.
        /// </summary>
        private static JsonSerializer Serializer
        {
            get
            {
                return serializer ?? (serializer = new JsonSerializer
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A JSON null literal or empty input makes Deserialize return null, which falls through to
        /// the configuration parser just as a JsonSerializationException does.
        /// </summary>
        public static ClothingMetaData DeserializeMetaData(string serializedData)
        {
            var textReader = new StringReader(serializedData);
            using (var jsonReader = new JsonTextReader(textReader))
            {
                try
                {
                    var metaData = Serializer.Deserialize<ClothingMetaData>(jsonReader);
                    if (metaData != null)
                    {
                        return metaData;
                    }
                }
                catch (JsonSerializationException)
                {
                    Console.WriteLine("Can't deserialize clothing meta data from Json, falling back to SharpConfig.Configuration");
                }
            }

            // The same text is parsed again in the older section-based format, and LoadMetaData
            // only runs when the library returns a configuration object.
            var configuration = Configuration.LoadFromString(serializedData);
            if (configuration == null)
            {
                return null;
            }

            var configurationMetaData = new ClothingMetaData();
            LoadMetaData(configurationMetaData, configuration);
            return configurationMetaData;
        }

        /// <summary>
        /// Parts loaded through LoadMetaData always receive a ClothingContourData object, so meta
        /// data read from the configuration format fails this check. A null Parts list, or parts
        /// with no contour data, pass.
        /// </summary>
        public static string SerializeMetaData(ClothingMetaData metaData)
        {
            // Throw exception when contour data is set, as it would get lost
            if (metaData.Parts != null)
            {
                ClothingPartMetaData part = metaData.Parts.FirstOrDefault(delegate(ClothingPartMetaData p)
                {
                    return p.ContourData != null;
                });
                if (part != null)
                {
                    throw new ArgumentException(string.Format("Can't serialize meta data of clothing '{0}' as Json, as the contour data of part '{1}' will be lost.\nPlease load and save the clothing first in the manager to update to new format", metaData.Name, part.Name));
                }
            }
            // The JsonTextWriter is disposed before the text is read so that everything it
            // buffered has been flushed into the StringWriter. StringWriter.ToString still works
            // after the writer is closed.
            StringWriter textWriter = new StringWriter();
            using (JsonTextWriter jsonWriter = new JsonTextWriter(textWriter){
            Formatting = Formatting.Indented})
            {
                Serializer.Serialize(jsonWriter, metaData);
            }
            return textWriter.ToString();
        }

        /// <summary>
        /// Scalar values come from the single MetaData section, each Part section becomes a part,
        /// and GalleryImage sections become images. Contour and Open Path sections are then
        /// attached to parts that are already loaded, so the part loop must run first. A missing
        /// key takes the same default that SaveMetaData omits; for example, a Stretchability of 50
        /// is never written and reads back as 50.
        /// </summary>
        [Obsolete("Use JSON serialization instead")]
        private static void LoadMetaData(ClothingMetaData metaData, Configuration metaDataConfiguration)
        {
            Section section = metaDataConfiguration["MetaData"];
            metaData.IsIgnored = section.TryGetValue(ClothingIsIgnoredKey, false);
            metaData.MainClothing = section.TryGetValue(ClothingMainClothingKey, string.Empty);
            metaData.Color = section.TryGetColor(ClothingColorKey);
            metaData.Name = section.TryGetValue(ClothingNameKey, metaData.AssetBundleName);
            metaData.Description = section.TryGetValue(ClothingDescriptionKey, string.Empty);
            metaData.Category = section.TryGetValue(ClothingCategoryKey, string.Empty);
            metaData.Price = section.TryGetValue(ClothingPriceKey, 0f);
            metaData.Material = section.TryGetValue(ClothingMaterialKey, string.Empty);
            metaData.Stretchability = section.TryGetValue(ClothingStretchabilityKey, 50);
            
            // Missing anchors read as (0,0), which is the value TryAddVector2F skips when saving.
            metaData.Anchors = new ClothingAnchors
            {
                PuppetAnchor = section.TryGetVector2F(AnchorsPuppetAnchorKey), 
                RailAnchor = section.TryGetVector2F(AnchorsRailAnchorKey)
            };
            
            // SaveMetaData writes only nonzero indices. A transition with start 0 and end 5 is
            // therefore stored as the end key alone and reads back as start 0, end 5. A transition
            // of (0,0) is stored as nothing and loads as a null Transition.
            if (section.Contains(TransitionPointStartIndexKey) || section.Contains(TransitionPointEndIndexKey))
            {
                metaData.Transition = new ClothingTransitionData
                {
                    StartContourPointIndex = section.TryGetValue(TransitionPointStartIndexKey, 0),
                    EndContourPointIndex = section.TryGetValue(TransitionPointEndIndexKey, 0)
                };
            }
            // Null defaults keep an absent thumbnail or url as null rather than an empty string.
            metaData.ThumbnailAssetName = section.TryGetValue<string>(ThumbnailKey, null);
            metaData.Url = section.TryGetValue<string>(UrlKey, null);
            IEnumerable<Section> partSections = metaDataConfiguration.GetSectionsNamed(PartSectionKey);
            metaData.Parts = new List<ClothingPartMetaData>();
            foreach (Section partSection in partSections)
            {
                // Each part gets a fresh, empty contour object, which gives ReadGeneralSection and
                // the later Contour and Open Path loops a target to fill.
                ClothingPartMetaData part = new ClothingPartMetaData
                {
                    AssetName = partSection[PartAssetNameKey].TryGetValue<string>(string.Empty),
                    IsBack = partSection[PartIsBackKey].TryGetValue(false),
                    Offset = partSection.TryGetVector2F(PartOffsetKey),
                    // Default value is one, for backwards compatibility as this was not supported for parts before
                    Scale = partSection.TryGetVector2F(PartScaleKey, Vector2F.One),
				
                    ContourData = new ClothingContourData(),
                };
                // Name falls back to AssetName when the setting can't be read, and also when the
                // setting is present but empty.
                part.Name = partSection[PartNameKey].TryGetValue(part.AssetName);
                if (string.IsNullOrEmpty(part.Name))
                {
                    part.Name = part.AssetName;
                }

                // Load contour related information to same part data object
                ClothingContourSerialization.ReadGeneralSection(partSection, part.ContourData);
                metaData.Parts.Add(part);
            }

            // The first part that isn't a back part receives the contour and open path sections
            // that name no part. If there are no parts, or every part is a back part, this is null
            // and such sections are skipped.
            var frontPart = metaData.Parts.FirstOrDefault(part => !part.IsBack);

            IEnumerable<Section> galleryImageSections = metaDataConfiguration.GetSectionsNamed(GalleryImageSectionKey);
            metaData.GalleryImages = new List<ClothingGalleryImageData>();
            foreach (Section galleryImageSection in galleryImageSections)
            {
                metaData.GalleryImages.Add(new ClothingGalleryImageData
                {
                    AssetName = galleryImageSection[GalleryImageAssetNameKey].TryGetValue<string>(string.Empty),
                });
            }

            IEnumerable<Section> contourSections = metaDataConfiguration.GetSectionsNamed("Contour");
            foreach (Section contourSection in contourSections)
            {
                string partName = contourSection[ContourPartKey].TryGetValue<string>(string.Empty);
                // An empty Part value selects the front part. Otherwise the first part whose Name
                // matches exactly is used, so duplicate names all resolve to the earliest part.
                var part = string.IsNullOrEmpty(partName) ? frontPart : metaData.Parts.FirstOrDefault(p => p.Name == partName);
                if (part == null)
                {
                    continue;
                }

                // Load contour related information to same part data object
                ClothingContourSerialization.ReadContourSection(contourSection, part.ContourData);
            }

            IEnumerable<Section> openPathSections = metaDataConfiguration.GetSectionsNamed("Open Path");
            foreach (Section openPathSection in openPathSections)
            {
                string partName = openPathSection[OpenPathPartKey].TryGetValue<string>(string.Empty);
                // Same lookup as for contour sections; a name that matches no part skips the
                // section.
                var part = string.IsNullOrEmpty(partName) ? frontPart : metaData.Parts.FirstOrDefault(p => p.Name == partName);
                if (part == null)
                {
                    continue;
                }

                // Load contour related information to same part data object
                ClothingContourSerialization.ReadOpenPathSection(openPathSection, part.ContourData);
            }
        }

        /// <summary>
        /// Builds one MetaData section holding only the values that differ from the defaults
        /// LoadMetaData uses, then one Part section per part and one GalleryImage section per
        /// image. Contour data isn't written.
        /// </summary>
        [Obsolete("Use JSON serialization instead")]
        private static Configuration SaveMetaData(ClothingMetaData metaData)
        {
            Configuration configuration = new Configuration();
            Section metaDataSection = configuration["MetaData"];
            metaDataSection.TryAdd(ClothingIsIgnoredKey, metaData.IsIgnored, false);
            metaDataSection.TryAdd(ClothingMainClothingKey, metaData.MainClothing);
            // Black is the ignore value because TryGetColor without a default reads missing
            // channels as black.
            metaDataSection.TryAdd(ClothingColorKey, metaData.Color, Color.Black);
            metaDataSection.TryAdd(ClothingNameKey, metaData.Name);
            metaDataSection.TryAdd(ClothingDescriptionKey, metaData.Description);
            metaDataSection.TryAdd(ClothingCategoryKey, metaData.Category);
            metaDataSection.TryAdd(ClothingPriceKey, metaData.Price, 0f);
            metaDataSection.TryAdd(ClothingMaterialKey, metaData.Material);
            metaDataSection.TryAdd(ClothingStretchabilityKey, metaData.Stretchability, 50);
            metaDataSection.TryAddVector2F(AnchorsPuppetAnchorKey, metaData.Anchors.PuppetAnchor);
            metaDataSection.TryAddVector2F(AnchorsRailAnchorKey, metaData.Anchors.RailAnchor);
            // Indices are written only for a set transition, and each only when nonzero, which
            // matches the presence check in LoadMetaData.
            if (metaData.Transition != null && metaData.Transition.IsSet)
            {
                metaDataSection.TryAdd(TransitionPointStartIndexKey, metaData.Transition.StartContourPointIndex, 0);
                metaDataSection.TryAdd(TransitionPointEndIndexKey, metaData.Transition.EndContourPointIndex, 0);
            }
            // The string overload writes nothing for null or empty values, and the loader reads
            // those back as null.
            metaDataSection.TryAdd(ThumbnailKey, metaData.ThumbnailAssetName);
            metaDataSection.TryAdd(UrlKey, metaData.Url);
            if (metaData.Parts != null)
            {
                foreach (var part in metaData.Parts)
                {
                    // Name and AssetName are always written, even when empty. IsBack appears only
                    // when true, since the loader defaults it to false.
                    Section partSection = new Section("Part");
                    partSection.Add(new Setting("Name", part.Name));
                    partSection.Add(new Setting("AssetName", part.AssetName));
                    if (part.IsBack)
                    {
                        partSection.Add(new Setting("IsBack", part.IsBack));
                    }

                    // A zero offset is left out and reads back as zero.
                    partSection.TryAddVector2F(PartOffsetKey, part.Offset);
                    // Default value is one, for backwards compatibility as this was not supported for parts before
                    partSection.TryAddVector2F(PartScaleKey, part.Scale, Vector2F.One);
				
                    // Part sections are appended in list order, and the loader reads them back in
                    // that order. This keeps the "first non-back part" choice of front part stable
                    // across a round trip.
                    configuration.Add(partSection);
                }
            }
            if (metaData.GalleryImages != null)
            {
                foreach (var galleryImage in metaData.GalleryImages)
                {
                    Section galleryImageSection = new Section(GalleryImageSectionKey);
                    galleryImageSection.Add(new Setting(GalleryImageAssetNameKey, galleryImage.AssetName));
                    configuration.Add(galleryImageSection);
                }
            }
			
            return configuration;
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// Backing field for Serializer; it stays null until the property is first read.
        /// </summary>
        private static JsonSerializer serializer;

        #endregion
    }
}
