/*
 * Makes CreateRandomLookSignal a cross-context singleton routed to CreateRandomLookCommand. It
 * also binds the given shuffle settings and one RandomShuffleService.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.Shuffling.Commands;
using Belterex.Catalog.Core.Shuffling.Logic;
using Belterex.Catalog.Core.Shuffling.Signals;

namespace Belterex.Catalog.Core.Shuffling.Configs {
	public class ShufflingModule : StrangeModule {
		readonly RandomShuffleService.Settings shuffleSettings;

		public ShufflingModule(RandomShuffleService.Settings shuffleSettings) {
			this.shuffleSettings = shuffleSettings;
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<CreateRandomLookSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RandomShuffleService.Settings>().To(this.shuffleSettings);
			// A single shared instance matters because the service keeps its layer list and
			// per-layer clothing lists after first use.
			injectionBinder.Bind<RandomShuffleService>().ToSingleton();
		}

		public override void MapBindings(ICommandBinder commandBinder) {
			commandBinder.Bind<CreateRandomLookSignal>().To<CreateRandomLookCommand>();
		}
	}
}
