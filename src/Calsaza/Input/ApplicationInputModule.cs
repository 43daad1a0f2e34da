/*
 * Sets up gesture input with a mouse pointer as the world pointer, and registers trigger, swipe
 * and drag recognizers on activation.
 */
using Slash.Unity.GestureInput.Devices.Implementations;
using Slash.Unity.GestureInput.Gestures.Implementations;
using Slash.Unity.GestureInput.Modules;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.Input {

	public class ApplicationInputModule : GestureInputModule {

		public MousePointerDevice MousePointer;

		public SwipeGestureRecognizer SwipeGestureRecognizer;

		public TriggerGestureRecognizer TriggerGestureRecognizer;

		public DragGestureRecognizer DragGestureRecognizer;

		public override void ActivateModule() {
			base.ActivateModule();

			// Assigned before the recognizers are initialised, since the trigger and drag
			// recognizers receive WorldPointer; the swipe recognizer only gets touch detection.
			this.WorldPointer = this.MousePointer;

			this.TriggerGestureRecognizer.Init(this.WorldPointer, this.PointerTouchDetection);
			this.AddRecognizer(this.TriggerGestureRecognizer);

			this.SwipeGestureRecognizer.Init(this.PointerTouchDetection);
			this.AddRecognizer(this.SwipeGestureRecognizer);

			this.DragGestureRecognizer.Init(this.WorldPointer, this.PointerTouchDetection);
			this.AddRecognizer(this.DragGestureRecognizer);
		}

	}

}
