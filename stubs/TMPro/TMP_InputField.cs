// Stand-in for the text package's TMPro.TMP_InputField (outside code, not in this repository): a
// component holding the field's text; nothing is drawn, so ForceLabelUpdate has nothing to redraw.
using UnityEngine;

namespace TMPro {
	public class TMP_InputField : MonoBehaviour {
		string textValue = string.Empty;

		public string text {
			get { return this.textValue; }
			set { this.textValue = value ?? string.Empty; }
		}

		public void ForceLabelUpdate() {
		}
	}
}
