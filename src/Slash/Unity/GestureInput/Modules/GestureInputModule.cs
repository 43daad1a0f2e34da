using System;
using System.Collections.Generic;
using Slash.Unity.GestureInput.Devices;
using Slash.Unity.GestureInput.Gestures;
using Slash.Unity.GestureInput.Gestures.Pinch;
using UnityEngine;

namespace Slash.Unity.GestureInput.Modules {

	/// <summary>
	/// Reads the world pointer each frame, follows its touches and lets every added recognizer
	/// process the frame; recognized gestures go to the handlers under the pointer.
	/// </summary>
	public class GestureInputModule : MonoBehaviour {
		/// <summary>
		/// Pinches (two fingers or the mouse wheel) are recognized in every module.
		/// </summary>
		public PinchGestureRecognizer PinchGestureRecognizer = new PinchGestureRecognizer();

		/// <summary>
		/// Finds the objects under a screen position, topmost first. The engine's raycasters would
		/// do this; nothing here knows where objects are drawn, so the host sets it. Without it no
		/// object is under the pointer.
		/// </summary>
		public Func<Vector2, IEnumerable<GameObject>> Raycaster;

		private readonly List<GestureRecognizer> recognizers = new List<GestureRecognizer>();

		private bool isActive;

		public IPointerDevice WorldPointer { get; set; }

		public PointerTouchDetection PointerTouchDetection { get; } = new PointerTouchDetection();

		public virtual void ActivateModule() {
			this.recognizers.Clear();
			this.AddRecognizer(this.PinchGestureRecognizer);
		}

		public void AddRecognizer(GestureRecognizer recognizer) {
			recognizer.Module = this;
			this.recognizers.Add(recognizer);
		}

		public virtual void Process() {
			this.PointerTouchDetection.Update(this.WorldPointer);
			foreach(GestureRecognizer recognizer in this.recognizers) {
				recognizer.Process();
			}
		}

		internal object Dispatch(IList<RegisteredInputSource> inputSources, IGestureData data, Vector2 screenPosition) {
			if(this.Raycaster == null) {
				return null;
			}
			// A parent that is hit itself was asked already on the way up from its child.
			var asked = new HashSet<Transform>();
			foreach(GameObject hit in this.Raycaster(screenPosition)) {
				for(Transform target = hit.transform; target != null && asked.Add(target); target = target.parent) {
					foreach(MonoBehaviour handler in target.GetComponents<MonoBehaviour>()) {
						if(!handler.isActiveAndEnabled) {
							continue;
						}
						foreach(RegisteredInputSource inputSource in inputSources) {
							if(inputSource.Execute(handler, data)) {
								return handler;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The engine's event system would activate the module; here it activates on its first frame,
		/// after the scene has set its fields.
		/// </summary>
		protected virtual void Start() {
			this.ActivateModule();
			this.isActive = true;
		}

		protected virtual void Update() {
			if(this.isActive) {
				this.Process();
			}
		}
	}

}
