// Stand-in for the UI and input components of Slash.Unity.Common (outside code, not in this
// repository): plain state with change events, as src/ uses them.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Slash.Unity.Common.Input.Handlers {
	/// <summary>EnterEvent carries the hovered object (stand-in: nothing raises it but callers).</summary>
	public class HoverHandler : MonoBehaviour {
		public UnityEvent<GameObject> EnterEvent = new UnityEvent<GameObject>();
	}
}

namespace Slash.Unity.Common.UI {
	public class Interactable : MonoBehaviour {
		public bool IsInteractable { get; set; } = true;
	}

	/// <summary>A slider with two handles; setting a value to a new one raises its event.</summary>
	public class RangeSlider : MonoBehaviour {
		private float minValue;

		private float maxValue = 1f;

		public event Action MinValueChanged;

		public event Action MaxValueChanged;

		public float MinValue {
			get { return this.minValue; }
			set {
				if (this.minValue == value) {
					return;
				}
				this.minValue = value;
				this.MinValueChanged?.Invoke();
			}
		}

		public float MaxValue {
			get { return this.maxValue; }
			set {
				if (this.maxValue == value) {
					return;
				}
				this.maxValue = value;
				this.MaxValueChanged?.Invoke();
			}
		}
	}
}

namespace Slash.Unity.Common.UI.Layouting {
	/// <summary>Keeps a rectangle near its preferred position (stand-in: only holds the position).</summary>
	public class AvoidOverlappingRectangle : MonoBehaviour {
		public Vector2 PreferredPosition { get; set; }
	}
}
