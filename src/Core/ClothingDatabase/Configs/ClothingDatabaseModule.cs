/*
 * Registers the clothing database signals as cross-context singletons and binds IClothingDatabase
 * to the instance supplied through Settings. It maps the init and cache-all signals to their
 * commands, so dispatching InitClothingDatabaseSignal runs InitClothingDatabaseCommand.
 */
using strange.extensions.injector.api;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using Belterex.Catalog.Core.ClothingDatabase.Commands;
using Belterex.Catalog.Core.ClothingDatabase.Services;
using Belterex.Catalog.Core.ClothingDatabase.Signals;

namespace Belterex.Catalog.Core.ClothingDatabase.Configs
{
	public class ClothingDatabaseModule : StrangeModule
	{
		private readonly Settings settings;


		public ClothingDatabaseModule(Settings settings)
		{
			this.settings = settings;
		}


		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<InitClothingDatabaseSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClothingDatabaseInitializedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<CacheAllClothingsSignal>().ToSingleton().CrossContext();

			// Resolves IClothingDatabase to the Database field of the Settings passed in, so that
			// field must be set before bindings are mapped.
			injectionBinder.Bind<IClothingDatabase>().To(this.settings.Database);
		}

		public override void MapBindings(ICommandBinder commandBinder)
		{
			commandBinder.Bind<InitClothingDatabaseSignal>().To<InitClothingDatabaseCommand>();
			commandBinder.Bind<CacheAllClothingsSignal>().To<CacheAllClothingsCommand>();
		}


		public class Settings
		{
			public IClothingDatabase Database;
		}
	}
}
