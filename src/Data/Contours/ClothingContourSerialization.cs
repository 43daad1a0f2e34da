/*
 * Reads and writes contour data as INI text through SharpConfig. The format has a General section
 * with the point list and texture size, one Contour section per cycle with its vertex indices, and
 * one Open Path section per open path that refers to its cycle by position. Reading must handle
 * Contour sections before Open Path sections, because each open path is appended to a cycle
 * already in contourData.Cycles.
 */
namespace Belterex.Catalog.Data.Contours
{
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using SharpConfig;
using Slash.Math.Algebra.Vectors;

#endregion

    /// <summary>
    /// Handles saving and loading of ClothingContourData to and from INI files.
    /// </summary>
    public static class ClothingContourSerialization
    {
    #region Constants

        /// <summary>
        /// These section names repeat, once per cycle or open path, so the reader collects them
        /// with GetSectionsNamed.
        /// </summary>
        public const string ContourSectionKey = "Contour";
        public const string OpenPathSectionKey = "Open Path";
        private const string ContourVerticesKey = "Vertices";
        private const string OpenPathEndIndexKey = "EndIndex";
        private const string OpenPathStartIndexKey = "StartIndex";
        private const string OpenPathContourIndexKey = "ContourIndex";
        private const string PartPointsKey = "Points";
        /// <summary>
        /// Separates points in the Points setting, whose coordinates are themselves
        /// comma-separated, as in "3,4|10,-2".
        /// </summary>
        private const char ContourPointSeparator = '|';
        private const string ContourDataGeneralSectionKey = "General";
        private const string PartTextureSizeKey = "TextureSize";

    #endregion

    #region Public Methods

        /// <summary>
        /// Fills a new ClothingContourData in three passes: General, then Contour, then Open Path.
        /// Swapping the last two would look up cycles before any were added.
        /// </summary>
        public static ClothingContourData DeserializeContourData(string text)
        {
            Configuration configuration = Configuration.LoadFromString(text);

            Section generalSection = configuration[ContourDataGeneralSectionKey];
            ClothingContourData contourData = new ClothingContourData();
            ReadGeneralSection(generalSection, contourData);

            IEnumerable<Section> contourSections = configuration.GetSectionsNamed(ContourSectionKey);
            foreach (Section contourSection in contourSections)
            {
                ReadContourSection(contourSection, contourData);
            }

            IEnumerable<Section> openPathSections = configuration.GetSectionsNamed(OpenPathSectionKey);
            foreach (Section openPathSection in openPathSections)
            {
                ReadOpenPathSection(openPathSection, contourData);
            }

            return contourData;
        }

        /// <summary>
        /// Appends one cycle from a comma-separated index list such as "0,1,2,5"; int.Parse throws
        /// FormatException on a non-numeric or empty entry, as in "0,,2". A section with no
        /// vertices adds no cycle, so every later cycle sits one position lower than its section
        /// order.
        /// </summary>
        public static void ReadContourSection(Section contourSection, ClothingContourData contourData)
        {
            string verticesString = contourSection[ContourVerticesKey].TryGetValue(string.Empty);
            if (string.IsNullOrEmpty(verticesString))
            {
                return;
            }
            CycleData cycle = new CycleData
            {
                VertexIndices = verticesString.Split(',').Select(int.Parse).ToList(),
                OpenPaths = new List<ClothingContourPath>()
            };
            contourData.Cycles.Add(cycle);
        }

        /// <summary>
        /// Points come back in file order, or as null when the value is empty; an empty point list
        /// is written as an empty value and so reads back as null.
        /// </summary>
        public static void ReadGeneralSection(Section generalSection, ClothingContourData contourData)
        {
            string pointsString = generalSection[PartPointsKey].TryGetValue(string.Empty);
            contourData.Points = !string.IsNullOrEmpty(pointsString) ? pointsString.Split(ContourPointSeparator).Select(StringToVector2I).ToList() : null;

            contourData.TextureSize = generalSection.TryGetVector2I(PartTextureSizeKey);
        }

        /// <summary>
        /// ContourIndex is a position in contourData.Cycles as filled by ReadContourSection; the
        /// stored start and end indices are kept unfolded.
        /// </summary>
        public static void ReadOpenPathSection(Section openPathSection, ClothingContourData contourData)
        {
            int cycleIndex = openPathSection[OpenPathContourIndexKey].TryGetValue(0);
            CycleData cycleData = contourData.Cycles[cycleIndex];
            cycleData.OpenPaths.Add(new ClothingContourPath
            {
                StartContourIndex = openPathSection[OpenPathStartIndexKey].TryGetValue(0),
                EndContourIndex = openPathSection[OpenPathEndIndexKey].TryGetValue(0)
            });
        }

        /// <summary>
        /// Adds the General section first, so with null contourData the configuration holds only
        /// that empty section.
        /// </summary>
        public static string SerializeContourData(ClothingContourData contourData)
        {
            Configuration configuration = new Configuration();

            Section generalSection = new Section(ContourDataGeneralSectionKey);
            configuration.Add(generalSection);

            SerializeContourData(contourData, configuration, generalSection);

            return ConfigurationUtils.ToString(configuration);
        }

    #endregion

    #region Methods

        private static void SerializeContourData(ClothingContourData contourData, Configuration configuration, Section generalSection)
        {
            if (contourData == null)
            {
                return;
            }

            // Project points.
            if (contourData.Points != null)
            {
                // Each point becomes "x,y", and the points are joined with '|', the form that
                // StringToVector2I splits again on reading.
                ConfigurationUtils.Add(generalSection, PartPointsKey, string.Join(ContourPointSeparator.ToString(), contourData.Points.Select(point => string.Format("{0},{1}", point.X, point.Y)).ToArray()));
            }
            generalSection.TryAddVector2I(PartTextureSizeKey, contourData.TextureSize);

            // Cycles.
            for (int cycleIndex = 0; cycleIndex < contourData.Cycles.Count; cycleIndex++)
            {
                CycleData cycle = contourData.Cycles[cycleIndex];

                Section section = new Section(ContourSectionKey);
                section.Add(new Setting(ContourVerticesKey, string.Join(",", cycle.VertexIndices.Select(index => index.ToString()).ToArray())));
                configuration.Add(section);

                if (cycle.OpenPaths != null)
                {
                    foreach (ClothingContourPath cuttedPortion in cycle.OpenPaths)
                    {
                        section = new Section(OpenPathSectionKey);
                        // The cycle's list position, which the reader resolves against cycles in
                        // the order it added them.
                        section.Add(new Setting(OpenPathContourIndexKey, cycleIndex));
                        section.Add(new Setting(OpenPathStartIndexKey, cuttedPortion.StartContourIndex));
                        section.Add(new Setting(OpenPathEndIndexKey, cuttedPortion.EndContourIndex));
                        configuration.Add(section);
                    }
                }
            }
        }

        /// <summary>
        /// Parses one "x,y" entry; an empty entry, as from a trailing '|', becomes Vector2I.Zero
        /// instead of failing.
        /// </summary>
        private static Vector2I StringToVector2I(string point)
        {
            if (string.IsNullOrEmpty(point))
            {
                return Vector2I.Zero;
            }
            IEnumerable<int> coordinates = point.Split(',').Select(int.Parse);
            return new Vector2I(coordinates.ToArray());
        }

    #endregion
    }
}
