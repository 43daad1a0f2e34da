// Stand-in for the engine's UnityEngine.Transform (outside code, not in this repository): position,
// rotation and scale relative to the parent, the parent/child hierarchy (which decides
// activeInHierarchy) and point conversion between local and world space.
namespace UnityEngine {
	using System.Collections;
	using System.Collections.Generic;

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		internal Transform() {
		}

		/// <summary>Links the parent without keeping world position or refreshing (for Instantiate).</summary>
		internal Transform parentTransformInternal {
			set {
				this.parentTransform?.children.Remove(this);
				this.parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent {
			get { return this.parentTransform; }
			set { this.SetParent(value, true); }
		}

		public int childCount {
			get { return this.children.Count; }
		}

		public Vector3 position {
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition); }
			set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
			set {
				this.localRotation = this.parentTransform == null
					? value
					: Quaternion.Inverse(this.parentTransform.rotation) * value;
			}
		}

		public Vector3 eulerAngles {
			get { return this.rotation.eulerAngles; }
			set { this.rotation = Quaternion.Euler(value); }
		}

		public void SetParent(Transform newParent) {
			this.SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (newParent == this.parentTransform) {
				return;
			}
			var worldPosition = this.position;
			var worldRotation = this.rotation;
			this.parentTransform?.children.Remove(this);
			this.parentTransform = newParent;
			newParent?.children.Add(this);
			// With worldPositionStays this stub restores only world position and rotation. Unity
			// also adjusts localScale to keep the world scale, so here a child moved under a
			// scaled parent changes its apparent size.
			if (worldPositionStays) {
				this.position = worldPosition;
				this.rotation = worldRotation;
			}
			Engine.Refresh(this.gameObject);
		}

		public Transform GetChild(int index) {
			return this.children[index];
		}

		public Vector3 TransformPoint(Vector3 point) {
			var inParent = this.localPosition + this.localRotation * Vector3.Scale(this.localScale, point);
			return this.parentTransform == null ? inParent : this.parentTransform.TransformPoint(inParent);
		}

		public Vector3 TransformVector(Vector3 vector) {
			var inParent = this.localRotation * Vector3.Scale(this.localScale, vector);
			return this.parentTransform == null ? inParent : this.parentTransform.TransformVector(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			var inParent = this.parentTransform == null ? point : this.parentTransform.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(this.localRotation) * (inParent - this.localPosition), this.localScale);
		}

		static Vector3 Divide(Vector3 v, Vector3 scale) {
			return new Vector3(
				scale.x == 0 ? 0 : v.x / scale.x,
				scale.y == 0 ? 0 : v.y / scale.y,
				scale.z == 0 ? 0 : v.z / scale.z);
		}

		public IEnumerator GetEnumerator() {
			return this.children.ToArray().GetEnumerator();
		}
	}
}
