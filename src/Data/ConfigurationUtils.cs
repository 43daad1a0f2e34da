/*
 * Extension methods that map values onto flat SharpConfig settings and back. Compound values are
 * split into one setting per component, named by the base name plus X, Y, Z or R, G, B, and
 * readers rebuild them component by component. The TryAdd methods write a setting only when it
 * differs from an ignore value. The TryGet methods return the given default whenever a setting is
 * missing or fails to convert, so writer and reader must use the same default for an omitted value
 * to round-trip. Also defines a plain integer RGB Color used by these helpers.
 */
using System;
using System.IO;
using SharpConfig;

namespace Belterex.Catalog.Data
{
    public static class ConfigurationUtils
    {
        #region Public Methods

        public static void Add<T>(this Section section, string settingName, T value)
        {
            section.Add(new Setting(settingName, value));
        }

        /// <summary>
        /// True when at least one of the two component settings is present.
        /// </summary>
        public static bool ContainsVector2F(this Section section, string baseName)
        {
            return section.Contains(baseName + "X") || section.Contains(baseName + "Y");
        }

        public static void SetColor(this Section section, string baseName, Color value)
        {
            section.Add(baseName + "R", value.R);
            section.Add(baseName + "G", value.G);
            section.Add(baseName + "B", value.B);
        }

        public static void SetVector2F(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector2F value)
        {
            section.Add(baseName + "X", value.X);
            section.Add(baseName + "Y", value.Y);
        }

        public static void SetVector2I(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector2I value)
        {
            section.Add(baseName + "X", value.X);
            section.Add(baseName + "Y", value.Y);
        }

        public static void SetVector3(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector3F value)
        {
            section.Add(baseName + "X", value.X);
            section.Add(baseName + "Y", value.Y);
            section.Add(baseName + "Z", value.Z);
        }

        /// <summary>
        /// The stream is rewound after saving because writing leaves the position at the end, where
        /// ReadToEnd would return an empty string.
        /// </summary>
        public static string ToString(Configuration configuration)
        {
            var stream = new MemoryStream();
            configuration.SaveToStream(stream);
            stream.Position = 0;
            var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        public static bool TryAdd(this Section section, string settingName, string value)
        {
            // Null or empty strings are skipped and return false. Any other value reaches the
            // generic overload, where a non-empty string never equals the null ignore value, so it
            // is always written.
            return !string.IsNullOrEmpty(value) && section.TryAdd(settingName, value, (string)null);
        }

        /// <summary>
        /// Each channel is compared and written separately. The call is placed before "|| add" so
        /// that every channel is attempted even after one has returned true. With black as the
        /// ignore value, (0,128,0) writes only the G setting and returns true.
        /// </summary>
        public static bool TryAdd(this Section section, string baseName, Color value, Color ignoreValue)
        {
            var add = section.TryAdd(baseName + "R", value.R, ignoreValue.R);
            add = section.TryAdd(baseName + "G", value.G, ignoreValue.G) || add;
            add = section.TryAdd(baseName + "B", value.B, ignoreValue.B) || add;
            return add;
        }

        public static bool TryAdd<T>(this Section section, string settingName, T value, T ignoreValue)
        {
            // Uses object.Equals, so a null value matches a null ignore value, and reference types
            // compare through their own Equals.
            if (!Equals(value, ignoreValue))
            {
                section.Add(new Setting(settingName, value));
                return true;
            }
            return false;
        }

        public static void TryAddVector2F(this Section section, string key, Slash.Math.Algebra.Vectors.Vector2F value)
        {
            section.TryAddVector2F(key, value, Slash.Math.Algebra.Vectors.Vector2F.Zero);
        }

        public static void TryAddVector2F(this Section section, string key, Slash.Math.Algebra.Vectors.Vector2F value, Slash.Math.Algebra.Vectors.Vector2F ignoreValue)
        {
            // Both components are written whenever the vector as a whole differs. With a zero
            // ignore value, (3,0) stores both X and Y.
            if (!Equals(value, ignoreValue))
            {
                section.SetVector2F(key, value);
            }
        }

        public static void TryAddVector2I(this Section section, string key, Slash.Math.Algebra.Vectors.Vector2I value)
        {
            section.TryAddVector2I(key, value, Slash.Math.Algebra.Vectors.Vector2I.Zero);
        }

        public static void TryAddVector2I(this Section section, string key, Slash.Math.Algebra.Vectors.Vector2I value, Slash.Math.Algebra.Vectors.Vector2I ignoreValue)
        {
            if (!Equals(value, ignoreValue))
            {
                section.SetVector2I(key, value);
            }
        }

        public static Color TryGetColor(this Section section, string baseName)
        {
            return section.TryGetColor(baseName, Color.Black);
        }

        public static Color TryGetColor(this Section section, string baseName, Color defaultColor)
        {
            // Each channel falls back on its own, so a section holding only G=128 reads as
            // (0,128,0) with the black default.
            var r = section.TryGetValue(baseName + "R", defaultColor.R);
            var g = section.TryGetValue(baseName + "G", defaultColor.G);
            var b = section.TryGetValue(baseName + "B", defaultColor.B);
            return new Color(r, g, b);
        }

        /// <summary>
        /// Parses the setting's text as an enum member name or number. A missing value, an unknown
        /// name or a T that isn't an enum all return defaultValue.
        /// </summary>
        public static T TryGetEnumValue<T>(this Setting setting, T defaultValue)
        {
            try
            {
                var valueStr = setting.GetValue<string>();
                return (T)Enum.Parse(typeof(T), valueStr);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static T TryGetValue<T>(this Section section, string settingName, T defaultValue)
        {
            // A missing setting returns the default directly. A present one goes through the
            // Setting overload below, which also falls back when conversion fails.
            var setting = section.FindSetting(settingName);
            return setting == null ? defaultValue : setting.TryGetValue(defaultValue);
        }

        public static T TryGetValue<T>(this Setting setting, T defaultValue)
        {
            try
            {
                // Any exception from the conversion is caught, so text in a numeric setting reads
                // as defaultValue.
                return setting.GetValue<T>();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static Slash.Math.Algebra.Vectors.Vector2F TryGetVector2F(this Section section, string baseName)
        {
            return section.TryGetVector2F(baseName, Slash.Math.Algebra.Vectors.Vector2F.Zero);
        }

        public static Slash.Math.Algebra.Vectors.Vector2F TryGetVector2F(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector2F defaultValue)
        {
            // Components default separately, so a section that stores only X keeps defaultValue.Y.
            return new Slash.Math.Algebra.Vectors.Vector2F(
                section.TryGetValue(baseName + "X", defaultValue.X),
                section.TryGetValue(baseName + "Y", defaultValue.Y)
            );
        }

        public static Slash.Math.Algebra.Vectors.Vector2I TryGetVector2I(this Section section, string baseName)
        {
            return section.TryGetVector2I(baseName, Slash.Math.Algebra.Vectors.Vector2I.Zero);
        }

        public static Slash.Math.Algebra.Vectors.Vector2I TryGetVector2I(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector2I defaultValue)
        {
            return new Slash.Math.Algebra.Vectors.Vector2I(
                section.TryGetValue(baseName + "X", defaultValue.X),
                section.TryGetValue(baseName + "Y", defaultValue.Y)
            );
        }

        public static Slash.Math.Algebra.Vectors.Vector3F TryGetVector3(this Section section, string baseName)
        {
            return section.TryGetVector3(baseName, Slash.Math.Algebra.Vectors.Vector3F.Zero);
        }

        public static Slash.Math.Algebra.Vectors.Vector3F TryGetVector3(this Section section, string baseName, Slash.Math.Algebra.Vectors.Vector3F defaultValue)
        {
            return new Slash.Math.Algebra.Vectors.Vector3F(
                section.TryGetValue(baseName + "X", defaultValue.X),
                section.TryGetValue(baseName + "Y", defaultValue.Y),
                section.TryGetValue(baseName + "Z", defaultValue.Z)
            );
        }
        #endregion
    }

    /// <summary>
    /// Integer RGB triple used for the R, G and B settings; it has no alpha channel, and no range
    /// is enforced on the values.
    /// </summary>
    public struct Color
    {
        #region Constructors and Destructors

        public Color(int r, int g, int b)
            : this()
        {
            this.R = r;
            this.G = g;
            this.B = b; 
        }

        #endregion

        #region Fields

        public int R;

        public int G;

        public int B;

        public static Color Black = new Color(0, 0, 0);

        public static Color White = new Color(255, 255, 255);

        #endregion
    }
}
