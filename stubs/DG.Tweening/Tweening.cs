// Stand-in for the DG.Tweening library (outside code, not in this repository): tweens of a
// transform's values that advance with the engine's frames. Each tween starts on the next frame
// (taking its start value then), moves linearly, calls onUpdate after every step, and ends after
// its duration (or loops; -1 loops forever). Kill stops it at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease {
		Linear
	}

	public enum RotateMode {
		/// <summary>Rotates by the full angle given, also beyond 360 degrees.</summary>
		FastBeyond360
	}

	public delegate void TweenCallback();

	public abstract class Tween {
		public TweenCallback onUpdate;

		internal bool IsRelative;

		internal bool IsSpeedBased;

		internal int Loops = 1;

		internal Ease Ease = Ease.Linear;

		/// <summary>Stops the tween; with complete the end value is set first.</summary>
		public void Kill(bool complete = false) {
			if (!TweenRunner.Remove(this)) {
				return;
			}
			if (complete) {
				this.Complete();
			}
		}

		/// <summary>Advances by the time; false when the tween has ended.</summary>
		internal abstract bool Step(float deltaTime);

		internal abstract void Complete();
	}

	public class Tweener : Tween {
		private readonly Transform owner;

		private readonly Func<Vector3> getter;

		private readonly Action<Vector3> setter;

		private readonly Vector3 endValue;

		private readonly float durationOrSpeed;

		private bool started;

		private Vector3 start;

		private Vector3 target;

		private float duration;

		private float elapsed;

		private int completedLoops;

		internal Tweener(Transform owner, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float durationOrSpeed) {
			this.owner = owner;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.durationOrSpeed = durationOrSpeed;
			TweenRunner.Add(this);
		}

		internal override bool Step(float deltaTime) {
			if (this.owner == null) {
				// The target was destroyed.
				return false;
			}
			if (!this.started) {
				this.started = true;
				this.start = this.getter();
				this.target = this.IsRelative ? this.start + this.endValue : this.endValue;
				var distance = (this.target - this.start).magnitude;
				this.duration = this.IsSpeedBased ? (this.durationOrSpeed > 0f ? distance / this.durationOrSpeed : 0f) : this.durationOrSpeed;
				deltaTime = 0f;
			}
			this.elapsed += deltaTime;
			var ratio = this.duration > 0f ? System.Math.Min(this.elapsed / this.duration, 1f) : 1f;
			this.setter(this.start + (this.target - this.start) * ratio);
			this.onUpdate?.Invoke();
			if (ratio < 1f) {
				return true;
			}
			++this.completedLoops;
			if (this.Loops >= 0 && this.completedLoops >= System.Math.Max(this.Loops, 1) || this.duration <= 0f) {
				return false;
			}
			this.elapsed -= this.duration;
			return true;
		}

		internal override void Complete() {
			if (!this.started) {
				this.start = this.getter();
				this.target = this.IsRelative ? this.start + this.endValue : this.endValue;
			}
			this.setter(this.target);
			this.onUpdate?.Invoke();
		}
	}

	public static class ShortcutExtensions {
		/// <summary>Moves the local x position to endValue over duration seconds.</summary>
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) {
			return new Tweener(
				target,
				() => target.localPosition,
				value => {
					var position = target.localPosition;
					position.x = snapping ? (float)System.Math.Round(value.x) : value.x;
					target.localPosition = position;
				},
				new Vector3(endValue, 0f, 0f),
				duration);
		}

		/// <summary>Rotates the euler angles to endValue over duration seconds (or at that speed
		/// in degrees per second when speed based).</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.FastBeyond360) {
			var angles = target.eulerAngles;
			return new Tweener(target, () => angles, value => target.eulerAngles = angles = value, endValue, duration);
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween {
			tween.Ease = ease;
			return tween;
		}

		/// <summary>-1 loops forever.</summary>
		public static T SetLoops<T>(this T tween, int loops) where T : Tween {
			tween.Loops = loops;
			return tween;
		}

		/// <summary>The end value is added to the start value.</summary>
		public static T SetRelative<T>(this T tween) where T : Tween {
			tween.IsRelative = true;
			return tween;
		}

		/// <summary>The duration given is a speed in units per second.</summary>
		public static T SetSpeedBased<T>(this T tween, bool isSpeedBased = true) where T : Tween {
			tween.IsSpeedBased = isSpeedBased;
			return tween;
		}
	}

	/// <summary>Steps every running tween once a frame, from a hidden object's Update.</summary>
	internal class TweenRunner : MonoBehaviour {
		private static readonly List<Tween> Tweens = new List<Tween>();

		private static TweenRunner instance;

		internal static void Add(Tween tween) {
			if (instance == null) {
				// None yet, or the scene was destroyed: tweens of the old scene are dropped.
				Tweens.Clear();
				var gameObject = new GameObject("[DOTween]");
				instance = gameObject.AddComponent<TweenRunner>();
			}
			Tweens.Add(tween);
		}

		internal static bool Remove(Tween tween) {
			return Tweens.Remove(tween);
		}

		protected void Update() {
			foreach (var tween in Tweens.ToArray()) {
				if (Tweens.Contains(tween) && !tween.Step(Time.deltaTime)) {
					Tweens.Remove(tween);
				}
			}
		}
	}
}

namespace DG.Tweening.Plugins.Options {
	/// <summary>src/ imports this namespace but uses nothing from it.</summary>
	public struct FloatOptions {
	}
}
