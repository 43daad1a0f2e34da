/*
 * Lets the user remove a garment by dragging a horizontal handle. On each drag move, grab or
 * release it checks whether a released handle sits at or below RemovalRatio, and if so calls
 * DoRemove on the context. It also feeds the context a gauge value and raises
 * UserThinksAboutRemovalChanged while the handle is held left of zero.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.StrangeIoC;
using Slash.Unity.GestureInput.Dragging;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LayerStack.Views {

	public class ClothingRemovalView : DataContextView<ClothingRemovalContext> {
		public event System.Action UserThinksAboutRemovalChanged;

		[Range(0.0f, 1.0f)]
		public float RemovalRatio = 0.5f;

		public TransformHorizontalDragger Dragger;

		// Is true when dragger is farther left then zero.
		private bool userThinksAboutRemoval;

		// Is true once a release has removed the garment, until the dragger is grabbed or released again.
		private bool isRemoved;

		public bool IsActive {
			get { return this.Dragger != null && this.Dragger.IsControlled; }
		}

		public bool UserThinksAboutRemoval {
			get {
				return userThinksAboutRemoval;
			}
			// Raises the change event only when the value actually flips.
			private set {
				if(value == userThinksAboutRemoval) {
					return;
				}

				userThinksAboutRemoval = value;
				OnRemovingStateChanged();
			}
		}

		public void OnDisable() {
			if(this.Dragger != null) {
				this.Dragger.PositionChanged -= this.OnDragPositionChanged;
				this.Dragger.ControlStateChanged -= this.OnDraggerControlStateChanged;
			}
		}

		public void OnEnable() {
			if(this.Dragger != null) {
				this.Dragger.PositionChanged += this.OnDragPositionChanged;
				this.Dragger.ControlStateChanged += this.OnDraggerControlStateChanged;
			}
		}

		public void SetEnabled(bool isEnabled) {
			if(this.Dragger != null) {
				this.Dragger.enabled = isEnabled;
			}
		}

		protected virtual void OnRemovingStateChanged() {
			UserThinksAboutRemovalChanged?.Invoke();
		}

		private void CheckForRemoval() {
			if(this.Context == null) {
				Debug.LogWarning("No context set", this);
				return;
			}

			// Removal happens only after release and once per release, so dragging past the threshold
			// and back up keeps the garment.
			if(!this.Dragger.IsControlled && this.Dragger.PositionRatio <= this.RemovalRatio && !this.isRemoved) {
				this.isRemoved = true;
				this.Context.DoRemove();
			}
		}

		private void OnDraggerControlStateChanged() {
			// Runs on both grab and release; CheckForRemoval acts only on the release.
			this.isRemoved = false;
			this.CheckForRemoval();
			this.UpdateUserThinksAboutRemoval();
		}

		private void OnDragPositionChanged() {
			this.CheckForRemoval();
			this.UpdateRemovalRatio();
			this.UpdateUserThinksAboutRemoval();
		}

		private void UpdateRemovalRatio() {
			if(this.Context != null) {
				// The gauge is 0 at the right end and 1 at the threshold, and it is not clamped:
				// with RemovalRatio 0.5, PositionRatio 1 gives 0, 0.5 gives 1 and 0.25 gives 1.5.
				this.Context.RemovalRatio = 1.0f - (this.Dragger.PositionRatio - this.RemovalRatio) / this.RemovalRatio;
			}
		}

		private void UpdateUserThinksAboutRemoval() {
			// Only a held handle counts, so releasing always resets the state to false.
			this.UserThinksAboutRemoval = this.Dragger.Position < 0.0f && this.Dragger.IsControlled;
		}

	}

}
