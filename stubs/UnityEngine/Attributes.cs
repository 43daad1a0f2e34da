// Stand-in for the engine's editor and serialization attributes (outside code, not in this
// repository): metadata only. SerializeField is read by `Engine` to give serialized fields their
// deserialized values.
namespace UnityEngine {
	using System;

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public abstract class PropertyAttribute : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, Inherited = true)]
	public class TooltipAttribute : PropertyAttribute {
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) {
			this.tooltip = tooltip;
		}
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min;

		public readonly float max;

		public RangeAttribute(float min, float max) {
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute {
		public readonly string menuItem;

		/// <summary>
		/// Only this constructor exists in this stub; Unity's ContextMenu also has overloads that
		/// take a validate flag and a priority.
		/// </summary>
		public ContextMenu(string itemName) {
			this.menuItem = itemName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute {
		public string menuName { get; set; }

		public string fileName { get; set; }

		public int order { get; set; }
	}
}
