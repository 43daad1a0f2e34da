// Stand-in for the module system's context (Slash.Unity.StrangeIoC.Modules, outside code, not in this
// repository). One injection context holds the bindings of every loaded config, module and bridge.
// Loading: each new module gets a fresh SetupModuleSignal, then all injection, command and mediation
// bindings are mapped (sub-modules first), bridges created, injected and initialised, setup settings
// dispatched (only where a module has some), ModuleSetupSignal; on a later frame the scenes open (one
// GameObject per bound view type and per scene object the host names, its scene references filled
// with blank placeholders) and ModuleLaunchedSignal fires. A loaded type is not bound again, only
// set up again with the new settings; unloading removes its views and bridges and unmaps its
// cross-context bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Coroutines;
using Slash.Unity.StrangeIoC.Modules.Signals;
using strange.extensions.command.impl;
using strange.extensions.injector;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Slash.Unity.StrangeIoC.Modules {

	public class ModuleContext {
		private readonly InjectionBinder injector = new InjectionBinder();
		private readonly CommandBinder commandBinder;
		private readonly MediationBinder mediationBinder;
		private readonly MonoBehaviour runner;
		private readonly Dictionary<Type, Loaded> loaded = new Dictionary<Type, Loaded>();
		private readonly List<Bridge> bridges = new List<Bridge>();

		/// <summary>Objects that the engine's scenes hold besides the views (such as debug-console actions), by
		/// scene name; the host names them. They are created after the scene's views.</summary>
		public static readonly Dictionary<string, Type[]> SceneObjects = new Dictionary<string, Type[]>();

		public ModuleContext(MonoBehaviour runner) {
			this.runner = runner;
			this.commandBinder = new CommandBinder(this.injector);
			this.mediationBinder = new MediationBinder(this.injector);
		}

		public IInjectionBinder injectionBinder { get { return this.injector; } }

		/// <summary>Creates, injects and initialises a bridge, unless one of this type is added already.</summary>
		public void AddBridge(Type bridgeType) { this.AddBridge(bridgeType, null); }

		/// <summary>Deinitialises and drops the bridge of this type.</summary>
		public void RemoveBridge(Type bridgeType) {
			Bridge bridge = this.bridges.Find(b => b.Type == bridgeType);
			if (bridge != null) {
				this.bridges.Remove(bridge);
				bridge.Instance.Deinit();
			}
		}

		/// <summary>Binds what the module system provides, then loads the root's configs and bridges.</summary>
		internal void Start(IEnumerable<StrangeConfig> configs, IEnumerable<Type> bridgeTypes) {
			MediationBinder.Active = this.mediationBinder;
			this.injector.Bind<ModuleContext>().To(this);
			this.injector.Bind<ICoroutineRunner>().To(this.runner);
			this.injector.Bind<ModuleLaunchedSignal>().ToSingleton();
			this.injector.Bind<ModuleSetupSignal>().ToSingleton();
			this.injector.Bind<LoadConfigSignal>().ToSingleton();
			this.injector.Bind<LoadModuleSignal>().ToSingleton();
			this.injector.Bind<LoadModuleByTypeSignal>().ToSingleton();
			this.injector.Bind<UnloadModuleSignal>().ToSingleton();
			this.injector.GetInstance<LoadConfigSignal>().AddListener(config => this.Load(new[] { config }, null));
			this.injector.GetInstance<LoadModuleSignal>().AddListener(module => this.Load(new[] { module }, null));
			this.injector.GetInstance<LoadModuleByTypeSignal>().AddListener(type =>
					this.Load(new[] { (StrangeConfig)Activator.CreateInstance(type) }, null));
			this.injector.GetInstance<UnloadModuleSignal>().AddListener(this.Unload);
			this.Load(configs, bridgeTypes);
		}

		internal void Stop() {
			if (MediationBinder.Active == this.mediationBinder) {
				MediationBinder.Active = null;
			}
		}

		private void Load(IEnumerable<StrangeConfig> configs, IEnumerable<Type> bridgeTypes) {
			List<Loaded> fresh = new List<Loaded>();
			List<KeyValuePair<Loaded, object>> setups = new List<KeyValuePair<Loaded, object>>();
			foreach (StrangeConfig config in configs) {
				this.Collect(config, fresh, setups);
			}

			foreach (Loaded module in fresh) {
				module.Setup = new SetupModuleSignal();
				this.injector.Bind<SetupModuleSignal>().To(module.Setup);
				module.Config.MapBindings(this.injector);
				Debug.LogFormat("Module loaded: {0}", module.Config.GetType().Name);
			}
			foreach (Loaded module in fresh) {
				module.Config.MapBindings(this.commandBinder);
			}
			foreach (Loaded module in fresh) {
				int first = this.mediationBinder.BoundViews.Count;
				module.Config.MapBindings(this.mediationBinder);
				module.Views.AddRange(this.mediationBinder.BoundViews.GetRange(first, this.mediationBinder.BoundViews.Count - first));
			}
			foreach (Loaded module in fresh) {
				if (module.Config is StrangeModule strangeModule) {
					foreach (Type bridgeType in strangeModule.Bridges) {
						this.AddBridge(bridgeType, module);
					}
				}
			}
			if (bridgeTypes != null) {
				foreach (Type bridgeType in bridgeTypes) {
					this.AddBridge(bridgeType, null);
				}
			}

			foreach (KeyValuePair<Loaded, object> setup in setups) {
				setup.Key.Setup.Dispatch(setup.Value);
			}
			if (fresh.Count > 0 || setups.Count > 0) {
				this.injector.GetInstance<ModuleSetupSignal>().Dispatch();
			}
			// The root (which passes its bridges) reports its launch even without configs.
			if (fresh.Count > 0 || bridgeTypes != null) {
				this.runner.StartCoroutine(this.OpenScenes(fresh));
			}
		}

		/// <summary>Collects the configs to bind (sub-modules first); loaded types only get set up again.</summary>
		private Loaded Collect(StrangeConfig config, List<Loaded> fresh, List<KeyValuePair<Loaded, object>> setups) {
			object settings = config is StrangeModule module ? module.SetupSettings : null;
			if (this.loaded.TryGetValue(config.GetType(), out Loaded existing)) {
				if (settings != null) {
					setups.Add(new KeyValuePair<Loaded, object>(existing, settings));
				}
				return null;
			}
			Loaded entry = new Loaded { Config = config };
			this.loaded[config.GetType()] = entry;
			if (config is StrangeModule strangeModule) {
				foreach (StrangeConfig subModule in strangeModule.SubModules) {
					Loaded child = this.Collect(subModule, fresh, setups);
					if (child != null) {
						entry.Children.Add(child);
					}
				}
			}
			fresh.Add(entry);
			if (settings != null) {
				setups.Add(new KeyValuePair<Loaded, object>(entry, settings));
			}
			return entry;
		}

		/// <summary>Like the engine, scenes open on a later frame; the launch is reported after them.</summary>
		private IEnumerator OpenScenes(List<Loaded> modules) {
			yield return null;
			foreach (Loaded module in modules) {
				if (string.IsNullOrEmpty(module.Config.SceneName) || !this.IsLoaded(module)) {
					continue;
				}
				SceneObjects.TryGetValue(module.Config.SceneName, out Type[] objects);
				foreach (Type viewType in module.SceneViews().Concat(objects ?? Type.EmptyTypes)) {
					GameObject gameObject = new GameObject(viewType.Name);
					module.Objects.Add(gameObject);
					gameObject.SetActive(false);
					Engine.FillSceneReferences(gameObject.AddComponent(viewType));
					gameObject.SetActive(true);
				}
			}
			this.injector.GetInstance<ModuleLaunchedSignal>().Dispatch();
		}

		private bool IsLoaded(Loaded module) {
			return this.loaded.TryGetValue(module.Config.GetType(), out Loaded current) && current == module;
		}

		private void Unload(Type type) {
			if (this.loaded.TryGetValue(type, out Loaded module)) {
				this.Unload(module);
			}
		}

		private void Unload(Loaded module) {
			if (!this.IsLoaded(module)) {
				return;
			}
			this.loaded.Remove(module.Config.GetType());
			foreach (Loaded child in module.Children) {
				this.Unload(child);
			}
			foreach (GameObject gameObject in module.Objects) {
				Object.Destroy(gameObject);
			}
			module.Objects.Clear();
			foreach (Bridge bridge in this.bridges.FindAll(b => b.Owner == module)) {
				this.RemoveBridge(bridge.Type);
			}
			module.Config.UnmapCrossContextBindings(this.injector);
		}

		private void AddBridge(Type bridgeType, Loaded owner) {
			if (this.bridges.Exists(b => b.Type == bridgeType)) {
				return;
			}
			Bridge bridge = new Bridge { Type = bridgeType, Owner = owner, Instance = (StrangeBridge)Activator.CreateInstance(bridgeType) };
			this.bridges.Add(bridge);
			this.injector.Inject(bridge.Instance);
			Debug.LogFormat("Bridge added: {0}", bridgeType.Name);
			bridge.Instance.Init();
		}

		private class Bridge {
			public Type Type;
			public Loaded Owner;
			public StrangeBridge Instance;
		}

		private class Loaded {
			public StrangeConfig Config;
			public SetupModuleSignal Setup;
			public readonly List<Loaded> Children = new List<Loaded>();
			public readonly List<Type> Views = new List<Type>();
			public readonly List<GameObject> Objects = new List<GameObject>();

			/// <summary>The module's views and those of sub-modules without a scene of their own.</summary>
			public IEnumerable<Type> SceneViews() {
				foreach (Type view in this.Views) {
					yield return view;
				}
				foreach (Loaded child in this.Children) {
					if (string.IsNullOrEmpty(child.Config.SceneName)) {
						foreach (Type view in child.SceneViews()) {
							yield return view;
						}
					}
				}
			}
		}
	}
}
