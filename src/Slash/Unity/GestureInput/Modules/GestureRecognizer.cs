using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.GestureInput.Gestures;
using UnityEngine;

namespace Slash.Unity.GestureInput.Modules {

	/// <summary>
	/// Detects one kind of gesture from the input of each frame (Process, called by the gesture
	/// module it was added to) and hands each gesture to the handlers under it.
	/// </summary>
	[Serializable]
	public abstract class GestureRecognizer {
		private List<RegisteredInputSource> inputSources;

		internal GestureInputModule Module { get; set; }

		/// <summary>
		/// The kinds of handler the gestures are handed to.
		/// </summary>
		public abstract IEnumerable<RegisteredInputSource> GetInputSources();

		public abstract void Process();

		/// <summary>
		/// Hands the gesture to the objects under the screen position, topmost first, each from
		/// its own object up to its parents, until a handler consumes it. Returns that handler,
		/// null when none did.
		/// </summary>
		protected object Dispatch(IGestureData data, Vector2 screenPosition) {
			if(this.Module == null) {
				return null;
			}
			if(this.inputSources == null) {
				this.inputSources = this.GetInputSources().ToList();
			}
			return this.Module.Dispatch(this.inputSources, data, screenPosition);
		}
	}

	[Serializable]
	public abstract class GestureRecognizer<T> : GestureRecognizer where T : IGestureData {
		/// <summary>
		/// Hands a detected gesture to the handlers at the screen position. Returns the handler
		/// that consumed it, null when none did.
		/// </summary>
		protected object OnGestureDetected(T data, Vector2 screenPosition) {
			return this.Dispatch(data, screenPosition);
		}
	}

}
