// Stand-in for the SharpConfig library (outside code, not in this repository): an INI reader and
// writer for the legacy metadata and contour files. Format:
//   [Section]          sections may repeat; settings before the first header go to a nameless section
//   Name = value       one setting a line; values are written culture-invariant
//   # or ; comment     whole-line comments only
// A value with outer spaces, line breaks or outer quotes is written in quotes with \\ \" \n \r
// escapes; a quoted value is read back unescaped. Names compare case-insensitively.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SharpConfig {
	public class Configuration {
		private readonly List<Section> sections = new List<Section>();

		/// <summary>The first section with that name; an empty one is added when there is none.</summary>
		public Section this[string name] {
			get {
				var section = this.sections.FirstOrDefault(s => Setting.SameName(s.Name, name));
				if (section == null) {
					section = new Section(name);
					this.sections.Add(section);
				}
				return section;
			}
		}

		public void Add(Section section) {
			if (section == null) {
				throw new ArgumentNullException(nameof(section));
			}
			this.sections.Add(section);
		}

		/// <summary>Every section with that name, in file order.</summary>
		public IEnumerable<Section> GetSectionsNamed(string name) {
			return this.sections.Where(s => Setting.SameName(s.Name, name)).ToList();
		}

		/// <summary>Throws a FormatException naming the line when a line is neither a header, a
		/// setting nor a comment.</summary>
		public static Configuration LoadFromString(string text) {
			if (text == null) {
				throw new ArgumentNullException(nameof(text));
			}
			var configuration = new Configuration();
			Section current = null;
			var lines = text.Split('\n');
			for (var i = 0; i < lines.Length; i++) {
				var line = lines[i].Trim();
				if (line.Length == 0 || line[0] == '#' || line[0] == ';') {
					continue;
				}
				if (line[0] == '[') {
					if (line[line.Length - 1] != ']') {
						throw new FormatException(string.Format("Line {0}: section header without ']': {1}", i + 1, line));
					}
					current = new Section(line.Substring(1, line.Length - 2).Trim());
					configuration.Add(current);
					continue;
				}
				var equals = line.IndexOf('=');
				if (equals <= 0) {
					throw new FormatException(string.Format("Line {0}: expected 'name = value': {1}", i + 1, line));
				}
				if (current == null) {
					current = new Section(string.Empty);
					configuration.Add(current);
				}
				var setting = new Setting(line.Substring(0, equals).Trim(), null);
				setting.RawValue = ReadValue(line.Substring(equals + 1).Trim());
				current.Add(setting);
			}
			return configuration;
		}

		/// <summary>Writes UTF-8 text without a byte order mark and leaves the stream open.</summary>
		public void SaveToStream(Stream stream) {
			using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true)) {
				writer.NewLine = "\n";
				var first = true;
				foreach (var section in this.sections) {
					if (!first) {
						writer.WriteLine();
					}
					first = false;
					if (section.Name.Length > 0 || section != this.sections[0]) {
						writer.WriteLine("[" + section.Name + "]");
					}
					foreach (var setting in section.Settings) {
						writer.WriteLine(setting.Name + " = " + WriteValue(setting.RawValue));
					}
				}
			}
		}

		private static string ReadValue(string value) {
			if (value.Length < 2 || value[0] != '"' || value[value.Length - 1] != '"') {
				return value;
			}
			var builder = new StringBuilder();
			for (var i = 1; i < value.Length - 1; i++) {
				var c = value[i];
				if (c == '\\' && i + 1 < value.Length - 1) {
					var next = value[i + 1];
					var unescaped = next == 'n' ? '\n' : next == 'r' ? '\r' : next == '"' || next == '\\' ? next : '\0';
					if (unescaped != '\0') {
						builder.Append(unescaped);
						i++;
						continue;
					}
				}
				builder.Append(c);
			}
			return builder.ToString();
		}

		private static string WriteValue(string value) {
			var quote = value.Length > 0 && (value != value.Trim() || value.IndexOfAny(new[] { '\n', '\r' }) >= 0
				|| value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"');
			if (!quote) {
				return value;
			}
			return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
		}
	}

	public class Section {
		private readonly List<Setting> settings = new List<Setting>();

		public Section(string name) {
			this.Name = name ?? string.Empty;
		}

		public string Name { get; private set; }

		internal IEnumerable<Setting> Settings {
			get { return this.settings; }
		}

		/// <summary>The first setting with that name; an empty one is added when there is none.</summary>
		public Setting this[string name] {
			get {
				var setting = this.FindSetting(name);
				if (setting == null) {
					setting = new Setting(name, null);
					this.settings.Add(setting);
				}
				return setting;
			}
		}

		public void Add(Setting setting) {
			if (setting == null) {
				throw new ArgumentNullException(nameof(setting));
			}
			this.settings.Add(setting);
		}

		public bool Contains(string name) {
			return this.FindSetting(name) != null;
		}

		/// <summary>Null when the section has no setting with that name.</summary>
		public Setting FindSetting(string name) {
			return this.settings.FirstOrDefault(s => Setting.SameName(s.Name, name));
		}
	}

	public class Setting {
		/// <summary>The value is stored as its culture-invariant text; null gives an empty value.</summary>
		public Setting(string name, object value) {
			this.Name = name ?? string.Empty;
			this.RawValue = ToText(value);
		}

		public string Name { get; private set; }

		public string RawValue { get; set; }

		/// <summary>Converts the text: strings as they are, enums by name, bool as true/false or
		/// a number, other types culture-invariant. Throws when the text does not convert.</summary>
		public T GetValue<T>() {
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			var text = this.RawValue ?? string.Empty;
			if (type == typeof(string)) {
				return (T)(object)text;
			}
			if (type.IsEnum) {
				return (T)Enum.Parse(type, text, true);
			}
			if (type == typeof(bool)) {
				bool flag;
				return (T)(object)(bool.TryParse(text, out flag) ? flag : int.Parse(text, CultureInfo.InvariantCulture) != 0);
			}
			return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		internal static bool SameName(string a, string b) {
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		private static string ToText(object value) {
			if (value == null) {
				return string.Empty;
			}
			if (value is float f) {
				return f.ToString("R", CultureInfo.InvariantCulture);
			}
			if (value is double d) {
				return d.ToString("R", CultureInfo.InvariantCulture);
			}
			var formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
		}
	}
}
