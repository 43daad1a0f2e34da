using UnityEngine;

namespace Slash.Unity.GestureInput.Utils {

	/// <summary>
	/// Editor metadata: show an enum field as flags that can be combined.
	/// </summary>
	public class EnumFlagsAttribute : PropertyAttribute {
	}

}
