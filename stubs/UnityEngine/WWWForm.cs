// Stand-in for the engine's UnityEngine.WWWForm (outside code, not in this repository): form
// fields posted by UnityWebRequest.Post as application/x-www-form-urlencoded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			this.fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		public void AddField(string fieldName, int i) {
			this.AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public IList<KeyValuePair<string, string>> Fields { get { return this.fields; } }

		public Dictionary<string, string> headers {
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		/// <summary>The encoded body: name=value pairs joined by '&amp;', each part escaped.</summary>
		public byte[] data {
			get {
				string body = string.Join("&", this.fields.Select(
						pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value)));
				return Encoding.UTF8.GetBytes(body);
			}
		}
	}
}
