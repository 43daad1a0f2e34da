// Stand-in for the data-binding library's Slash.Unity.DataBind.Core.Utils (outside code, not in this repository):
// type lookup by name and the inspector attribute that restricts a type-name field.
namespace Slash.Unity.DataBind.Core.Utils {
	using System;
	using UnityEngine;

	public static class ReflectionUtils {
		/// <summary>The type with this (full or assembly-qualified) name in any loaded assembly, or null.</summary>
		public static Type FindType(string typeName) {
			if (string.IsNullOrEmpty(typeName)) {
				return null;
			}
			var type = Type.GetType(typeName);
			if (type != null) {
				return type;
			}
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				type = assembly.GetType(typeName);
				if (type != null) {
					return type;
				}
			}
			return null;
		}
	}

	/// <summary>Marks a string field holding a type name; BaseType restricts the choice in the editor.</summary>
	public class TypeSelectionAttribute : PropertyAttribute {
		public Type BaseType { get; set; }
	}
}
