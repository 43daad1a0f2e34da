// Stand-in for the module system's root context view (outside code, not in this repository): the
// component on the first scene's root object, configured with the bridges and configs no code loads;
// its Start creates the ModuleContext and loads them. It also runs coroutines for non-components.
using System;
using System.Collections.Generic;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Coroutines;
using UnityEngine;

namespace Slash.Unity.StrangeIoC.Modules {

	public class ModuleContextView : MonoBehaviour, ICoroutineRunner {
		/// <summary>Configs and modules loaded at start (in this order).</summary>
		public List<StrangeConfig> Configs = new List<StrangeConfig>();

		/// <summary>Bridge types added at start.</summary>
		public List<Type> Bridges = new List<Type>();

		public ModuleContext Context { get; private set; }

		protected virtual void Start() {
			this.Context = new ModuleContext(this);
			this.Context.Start(this.Configs, this.Bridges);
		}

		protected virtual void OnDestroy() {
			if (this.Context != null) {
				this.Context.Stop();
			}
		}
	}
}
