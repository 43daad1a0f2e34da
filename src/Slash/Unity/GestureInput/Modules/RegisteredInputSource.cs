using System;
using Slash.Unity.GestureInput.Gestures;

namespace Slash.Unity.GestureInput.Modules {

	/// <summary>
	/// One kind of handler a recognizer hands its gestures to.
	/// </summary>
	public abstract class RegisteredInputSource {
		/// <summary>
		/// Hands the gesture to the handler when it is of this source's kind. Returns true when the
		/// handler consumed it.
		/// </summary>
		public abstract bool Execute(object handler, IGestureData data);
	}

	/// <summary>
	/// Hands gestures with data TData to handlers implementing THandler.
	/// </summary>
	public class RegisteredInputSource<THandler, TData> : RegisteredInputSource where TData : IGestureData {
		private readonly Func<THandler, TData, bool> execute;

		public RegisteredInputSource(Func<THandler, TData, bool> execute) {
			this.execute = execute;
		}

		public override bool Execute(object handler, IGestureData data) {
			return handler is THandler typedHandler && data is TData typedData && this.execute(typedHandler, typedData);
		}
	}

}
