using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Coroutines;
using Slash.Unity.StrangeIoC.Modules;
using Slash.Unity.StrangeIoC.Modules.Signals;
using Belterex.Catalog.Calsaza.Application.Configs;
using Belterex.Catalog.Calsaza.Flow.Configs;

namespace Belterex.Catalog.Calsaza.Application.Bridges
{
    /// <summary>
    /// This bridge takes care of all the module loading, starting the initial modules.
    /// </summary>
    public class ApplicationEntryBridge : StrangeBridge
    {
        /// <summary>
        /// Starts the application module and the stage start-up once the module launch is reported.
        /// </summary>
        [Inject]
        public ModuleContext Context { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public LoadModuleByTypeSignal LoadModuleByTypeSignal { get; set; }

        [Inject]
        public LoadModuleSignal LoadModuleSignal { get; set; }

        [Inject]
        public ModuleLaunchedSignal ModuleLaunchedSignal { get; set; }

        protected override void Deinit()
        {
            this.ModuleLaunchedSignal.RemoveListener(this.OnModuleLaunched);
        }

        protected override void Init()
        {
            this.ModuleLaunchedSignal.AddOnce(this.OnModuleLaunched);
        }

        /// <summary>
        /// Runs on the first launch report only, so the module is loaded and the bridge added once.
        /// </summary>
        private void OnModuleLaunched()
        {
            this.LoadModuleByTypeSignal.Dispatch(typeof(ApplicationModule));

            this.Context.AddBridge(typeof(StageStartupBridge));
        }
    }
}
