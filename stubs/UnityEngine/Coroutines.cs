// Stand-in for the engine's coroutine types (outside code, not in this repository): Coroutine,
// YieldInstruction, CustomYieldInstruction, WaitForEndOfFrame, WaitForSeconds, WaitUntil and
// AsyncOperation. `Engine` runs them; what each one waits for is said at the type.
namespace UnityEngine {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public class YieldInstruction {
	}

	/// <summary>A running coroutine: a stack of nested enumerators. Yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

		internal readonly IEnumerator routine;

		internal readonly MonoBehaviour owner;

		internal bool done;

		internal object wait;

		internal int yieldFrame;

		internal bool yieldAtEndOfFrame;

		internal float resumeTime;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner) {
			this.routine = routine;
			this.owner = owner;
			this.stack.Push(routine);
		}
	}

	/// <summary>Resumes in the end-of-frame phase of the frame (after Update and the other coroutines).</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>Resumes once Time.time has advanced by the given seconds (at least one frame later).</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>An enumerator that is asked once a frame; it waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }

		public object Current {
			get { return null; }
		}

		public bool MoveNext() {
			return this.keepWaiting;
		}

		public virtual void Reset() {
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction {
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) {
			this.predicate = predicate;
		}

		public override bool keepWaiting {
			get { return !this.predicate(); }
		}
	}

	/// <summary>
	///   An operation that ends some time later; a coroutine that yields it resumes when isDone.
	///   Built done, or on a task (done when the task has ended), or a subclass overrides CheckDone.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		readonly Task task;

		bool done;

		public AsyncOperation() {
			this.done = true;
		}

		public AsyncOperation(Task task) {
			this.task = task;
		}

		public bool isDone {
			get {
				if (!this.done && this.CheckDone()) {
					this.done = true;
				}
				return this.done;
			}
		}

		/// <summary>Asked while not done; true ends the operation.</summary>
		protected virtual bool CheckDone() {
			return this.task == null || this.task.IsCompleted;
		}
	}
}
