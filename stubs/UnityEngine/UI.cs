// Stand-in for the engine's UnityEngine.UI parts that src/ uses (outside code, not in this
// repository): ScrollRect (scroll position only, nothing is laid out) and StencilMaterial (shared,
// reference-counted stencil variants of a material).
namespace UnityEngine.UI {
	using System.Collections.Generic;

	using UnityEngine.Rendering;

	public class ScrollRect : MonoBehaviour {
		float vertical = 1f;

		float horizontal;

		/// <summary>0 is the bottom, 1 the top.</summary>
		public float verticalNormalizedPosition {
			get { return this.vertical; }
			set { this.vertical = Mathf.Clamp01(value); }
		}

	}

	/// <summary>
	///   Add returns the one shared copy of baseMat with the stencil settings (made on first Add) and
	///   counts a reference; Remove drops one reference and destroys the copy when none is left.
	/// </summary>
	public static class StencilMaterial {
		class Entry {
			public Material BaseMaterial;

			public Material Material;

			public int StencilId;

			public StencilOp Operation;

			public CompareFunction Compare;

			public ColorWriteMask ColorMask;

			public int Count;
		}

		static readonly List<Entry> Entries = new List<Entry>();

		public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction,
			ColorWriteMask colorWriteMask) {
			if (baseMat == null) {
				return null;
			}
			var entry = Entries.Find(e => e.BaseMaterial == baseMat && e.StencilId == stencilID && e.Operation == operation &&
			                             e.Compare == compareFunction && e.ColorMask == colorWriteMask);
			if (entry == null) {
				var material = new Material(baseMat) {
					name = $"Stencil Id:{stencilID}, Op:{operation}, Comp:{compareFunction}, WriteMask:{colorWriteMask}, {baseMat.name}"
				};
				material.SetInt("_Stencil", stencilID);
				material.SetInt("_StencilOp", (int)operation);
				material.SetInt("_StencilComp", (int)compareFunction);
				material.SetInt("_ColorMask", (int)colorWriteMask);
				entry = new Entry {
					BaseMaterial = baseMat,
					Material = material,
					StencilId = stencilID,
					Operation = operation,
					Compare = compareFunction,
					ColorMask = colorWriteMask
				};
				Entries.Add(entry);
			}
			entry.Count++;
			return entry.Material;
		}

		public static void Remove(Material customMat) {
			if (customMat == null) {
				return;
			}
			var entry = Entries.Find(e => e.Material == customMat);
			if (entry != null && --entry.Count == 0) {
				Entries.Remove(entry);
				Object.DestroyImmediate(entry.Material);
			}
		}

	}
}
