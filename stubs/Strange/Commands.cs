// Stand-in for the IoC framework's commands (strange.extensions.command.*, outside code, not in this
// repository): Bind<TSignal>().To<TCommand>(); each dispatch of the signal creates a new command, injects
// it (the signal's arguments by their declared types) and runs Execute. Retain/Release only mark it.
// A signal bound here that the injector lacks is bound there as a singleton.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api {

	public interface ICommandBinder {
		ICommandBinding Bind<T>();
	}

	public interface ICommandBinding {
		ICommandBinding To<T>() where T : strange.extensions.command.impl.Command;
	}
}

namespace strange.extensions.command.impl {

	public class Command {
		/// <summary>True between Retain and Release (asynchronous work still running).</summary>
		private bool retained;

		public virtual void Execute() {
		}

		public void Retain() { this.retained = true; }

		public void Release() { this.retained = false; }
	}

	public class CommandBinder : ICommandBinder {
		private readonly InjectionBinder injectionBinder;
		private readonly Dictionary<Type, List<Type>> commands = new Dictionary<Type, List<Type>>();

		public CommandBinder(InjectionBinder injectionBinder) {
			this.injectionBinder = injectionBinder;
			injectionBinder.Commands = this;
		}

		public ICommandBinding Bind<T>() {
			// Like the framework, a signal bound to a command can be injected: one instance, unless bound already.
			if (!this.injectionBinder.IsBound(typeof(T))) {
				this.injectionBinder.Bind<T>().ToSingleton();
			}
			return new Binding(this, typeof(T));
		}

		internal void Run(BaseSignal signal, object[] args) {
			if (!this.commands.TryGetValue(signal.GetType(), out List<Type> types)) {
				return;
			}
			foreach (Type type in types.ToArray()) {
				Command command = (Command)Activator.CreateInstance(type);
				this.injectionBinder.Inject(command, signal.ArgTypes, args);
				command.Execute();
			}
		}

		private class Binding : ICommandBinding {
			private readonly CommandBinder binder;
			private readonly Type signalType;

			public Binding(CommandBinder binder, Type signalType) {
				this.binder = binder;
				this.signalType = signalType;
			}

			public ICommandBinding To<T>() where T : Command {
				if (!this.binder.commands.TryGetValue(this.signalType, out List<Type> types)) {
					types = new List<Type>();
					this.binder.commands[this.signalType] = types;
				}
				// A module mapped again (reloaded) does not run its commands twice.
				if (!types.Contains(typeof(T))) {
					types.Add(typeof(T));
				}
				return this;
			}
		}
	}
}
