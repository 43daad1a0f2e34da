/*
 * Configures the look feature for StrangeIoC: its submodule, bridges, injection bindings and the
 * commands that signals trigger. Signals are bound as singletons, so every dispatcher and listener
 * shares one instance. Those marked CrossContext are also shared with other contexts. The command
 * bindings chain the look flow: launching the module creates look contexts, a like refreshes the
 * like count, and adding or removing clothing adds or removes look layers.
 */
namespace Belterex.Catalog.Core.Looks.Configs
{
    using Belterex.Catalog.Core.ClothingCombination.Logic;
    using Belterex.Catalog.Core.ClothingStretch.Utils;
    using Belterex.Catalog.Core.Looks.Bridges;
    using Belterex.Catalog.Core.Looks.Commands;
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Looks.Signals;
    using Slash.Unity.StrangeIoC.Configs;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;
    using Belterex.Catalog.Core.Tuck.Configs;
    using Slash.Unity.StrangeIoC.Modules.Signals;

    public class LookModule : StrangeModule
    {
        public LookModule()
        {
            AddSubModule<TuckModule>();

            AddBridge<LookCollisionSolverBridge>();
            AddBridge<TuckLookBridge>();
            AddBridge<TuckAvailabilityLookBridge>();
        }

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<CreateLookContextSignal>().ToSingleton();
            injectionBinder.Bind<SaveLookSignal>().ToSingleton();
            injectionBinder.Bind<SavedLooksChangedSignal>().ToSingleton();

            injectionBinder.Bind<LikeLookSignal>().ToSingleton();
            injectionBinder.Bind<LookLikedSignal>().ToSingleton();

            injectionBinder.Bind<UpdateSelectedClothingSignal>().ToSingleton();

            // The look store and the id-keyed registry of look contexts are single instances
            // shared by every look command.
            injectionBinder.Bind<LookService>().ToSingleton();
            injectionBinder.Bind<LookContextService>().ToSingleton();

            injectionBinder.Bind<ChangeSelectedCategorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectClothingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddClothingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoveClothingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClearLookSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<ClothingsChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectedClothingChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadLookSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<EditingLookChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectedCategoryChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClothingRemovedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClothingAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadLookLayerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LookLayerLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LookLayerAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LookLayerRemovedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LookLayerReplacedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateLayerCageSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateClothingMeshesSignal>().ToSingleton().CrossContext();

            // The collision solver is bound to this one prebuilt instance, with a linear stretch
            // ease and a blend distance of 0.5, rather than being built by the injector.
            injectionBinder.Bind<LookCollisionSolver>().To(new LookCollisionSolver
            {
                StretchEaseFunction = StretchEaseFunction.Linear,
                StretchBlendDistance = 0.5f
            }).CrossContext();

            // A single selection service holds the editing look, the available clothings and the
            // selection index for all contexts.
            injectionBinder.Bind<ClothingSelectionService>().ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            // Each binding creates a new command for each dispatch and injects the signal's
            // arguments by type, such as the look id passed as an int.
            commandBinder.Bind<ModuleLaunchedSignal>().To<InitLookServiceCommand>();

            commandBinder.Bind<CreateLookContextSignal>().To<CreateLookContextCommand>();
            commandBinder.Bind<SaveLookSignal>().To<SaveLookCommand>();

            commandBinder.Bind<LikeLookSignal>().To<LikeLookCommand>();
            // Binding LookLikedSignal to UpdateLookLikesCommand makes each like also refresh the
            // look's context.
            commandBinder.Bind<LookLikedSignal>().To<UpdateLookLikesCommand>();

            commandBinder.Bind<LoadLookSignal>().To<LoadLookCommand>();
            commandBinder.Bind<LoadLookLayerSignal>().To<LoadLookLayerCommand>();
            commandBinder.Bind<ChangeSelectedCategorySignal>().To<Looks.Commands.ChangeSelectedCategoryCommand>();
            commandBinder.Bind<SelectClothingSignal>().To<SelectClothingCommand>();
            commandBinder.Bind<UpdateSelectedClothingSignal>().To<UpdateSelectedClothingCommand>();
            commandBinder.Bind<ClearLookSignal>().To<ClearLookCommand>();
            commandBinder.Bind<AddClothingSignal>().To<AddClothingCommand>();
            commandBinder.Bind<RemoveClothingSignal>().To<RemoveClothingCommand>();

            // Clothing changes made by the selection and removal commands reach the look layers
            // through these two bindings.
            commandBinder.Bind<ClothingAddedSignal>().To<AddLookLayerCommand>();
            commandBinder.Bind<ClothingRemovedSignal>().To<RemoveLookLayerCommand>();
            // Cage and mesh updates run only when their own signals are dispatched. This module
            // does not chain one to the other.
            commandBinder.Bind<UpdateLayerCageSignal>().To<UpdateLayerCageCommand>();
            commandBinder.Bind<UpdateClothingMeshesSignal>().To<UpdateClothingMeshesCommand>();
        }
    }
}
