/*
 * Snaps a horizontal drag bar to its nearest end when the user lets go. It listens to the
 * dragger's control state: a release starts a DOTween move to the min or max position, timed in
 * proportion to the distance left, and grabbing again kills the tween.
 */
using DG.Tweening;
using Slash.Unity.GestureInput.Dragging;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LayerStack.Views {
	public class AutoTweenDragger : MonoBehaviour {

		[Tooltip("Duration to tween bar when dragging ended (in s)")]
		public float TweenDuration = 1.0f;

		[Tooltip("How far the bar has to be dragged to be moved back to max position (in ratio). Otherwise it's moved to min position.")]
		[Range(0.0f, 1.0f)]
		public float TweenToThreshold = 0.5f;

		public TransformHorizontalDragger Target;

		/// <summary>
		/// The last started tween, held so CancelTween can kill it.
		/// </summary>
		private Tweener tween;

		public void CancelTween() {
			if(this.tween != null) {
				this.tween.Kill();
				this.tween = null;
			}
		}

		public void StartTween() {
			float finalPosition;
			float positionDiff;
			// With TweenDuration 1, PositionRatio 0.3 goes to MinPosition in 0.3 s and 0.8 goes to
			// MaxPosition in 0.2 s. A bar already at the chosen end returns without tweening.
			if(this.Target.PositionRatio <= this.TweenToThreshold) {
				finalPosition = this.Target.MinPosition;
				positionDiff = this.Target.PositionRatio;
			} else {
				finalPosition = this.Target.MaxPosition;
				positionDiff = 1.0f - this.Target.PositionRatio;
			}

			if(positionDiff <= 0.0f) {
				return;
			}

			float duration = positionDiff * this.TweenDuration;

			this.TweenBar(finalPosition, duration);
		}

		public void TweenBar(float position, float tweenDuration) {
			if(tweenDuration <= 0.0f) {
				// A zero or negative duration jumps straight to the position and starts no tween.
				this.Target.MoveTo(position);
			} else {
				this.tween = this.Target.DragRoot.DOLocalMoveX(position, tweenDuration);
				// Each tween step calls the target's OnPositionChanged, as a drag would.
				this.tween.onUpdate = this.Target.OnPositionChanged;
			}
		}

		public void TweenBar(float position) {
			// Duration scales with the share of the range still to cover: with range 200, bar at
			// 50 and target 150, it takes half of TweenDuration. A zero-length range uses the full
			// duration; no distance returns early.
			float rangeLength = System.Math.Abs(this.Target.MaxPosition - this.Target.MinPosition);
			if(rangeLength <= 0.0f) {
				this.TweenBar(position, this.TweenDuration);
				return;
			}

			float travelledShare = System.Math.Abs(this.Target.DragRoot.localPosition.x - position) / rangeLength;
			if(travelledShare <= 0.0f) {
				return;
			}

			float duration = this.TweenDuration * travelledShare;
			this.TweenBar(position, duration);
		}

		protected void OnDisable() {
			if(this.Target != null) {
				this.Target.ControlStateChanged -= this.OnTargetControlStateChanged;
			}
		}

		protected void OnEnable() {
			if(this.Target != null) {
				this.Target.ControlStateChanged += this.OnTargetControlStateChanged;
			}
		}

		/// <summary>
		/// Reset runs in the editor, so Target is filled from the same object only when left empty.
		/// </summary>
		protected void Reset() {
			if(this.Target == null) {
				this.Target = this.GetComponent<TransformHorizontalDragger>();
			}
		}
		

		private void OnTargetControlStateChanged() {
			// A release starts the tween; grabbing the bar stops a running one.
			if(!this.Target.IsControlled) {
				this.StartTween();
			} else {
				this.CancelTween();
			}
		}

	}
}
