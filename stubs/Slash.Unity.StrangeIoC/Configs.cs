// Stand-in for the module system's configs (Slash.Unity.StrangeIoC.Configs, outside code, not in this
// repository): a config maps bindings and may name a scene; a module also lists sub-modules, bridges and
// setup settings; a bridge is created, injected and initialised by the module context.
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Slash.Unity.StrangeIoC.Configs {

	public class StrangeConfig {
		/// <summary>Scene whose views belong to this config; null for none.</summary>
		public string SceneName { get; set; }

		public virtual void MapBindings(IInjectionBinder injectionBinder) {
		}

		public virtual void MapBindings(ICommandBinder commandBinder) {
		}

		public virtual void MapBindings(IMediationBinder mediationBinder) {
		}

		public virtual void UnmapCrossContextBindings(IInjectionBinder injectionBinder) {
		}
	}

	public class StrangeModule : StrangeConfig {
		internal readonly List<StrangeConfig> SubModules = new List<StrangeConfig>();
		internal readonly List<System.Type> Bridges = new List<System.Type>();

		/// <summary>Handed to the module's SetupModuleSignal listeners after its bindings are mapped.</summary>
		public object SetupSettings { get; set; }

		public void AddBridge<T>() where T : StrangeBridge {
			this.Bridges.Add(typeof(T));
		}

		public void AddSubModule<T>() where T : StrangeConfig, new() {
			this.SubModules.Add(new T());
		}

		public void AddSubModule<T>(T subModule) where T : StrangeConfig {
			this.SubModules.Add(subModule);
		}
	}

	public class StrangeBridge {
		protected internal virtual void Init() {
		}

		protected internal virtual void Deinit() {
		}
	}
}

namespace Slash.Unity.StrangeIoC.Extensions {
	internal static class Placeholder {
	}
}
