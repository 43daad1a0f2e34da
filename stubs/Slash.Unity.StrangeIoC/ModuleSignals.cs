// Stand-in for the module system's signals (Slash.Unity.StrangeIoC.Modules.Signals, outside code, not in
// this repository). Payload types follow the dispatches in src/.
using System;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.signal.impl;

namespace Slash.Unity.StrangeIoC.Modules.Signals {

	/// <summary>Loads a config (or module) instance.</summary>
	public class LoadConfigSignal : Signal<StrangeConfig> {
	}

	/// <summary>Loads a config or module created by its parameterless constructor.</summary>
	public class LoadModuleByTypeSignal : Signal<Type> {
	}

	/// <summary>Loads a module instance.</summary>
	public class LoadModuleSignal : Signal<StrangeModule> {
	}

	/// <summary>Unloads the module of this type.</summary>
	public class UnloadModuleSignal : Signal<Type> {
	}

	/// <summary>Dispatched after each load, once the loaded module's scene is open.</summary>
	public class ModuleLaunchedSignal : Signal {
	}

	/// <summary>Dispatched after a module's setup settings were handed out.</summary>
	public class ModuleSetupSignal : Signal {
	}

	/// <summary>Per module: receives the module's setup settings.</summary>
	public class SetupModuleSignal : Signal<object> {
	}
}
