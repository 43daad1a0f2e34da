/*
 * Makes a look the editing look once every clothing visualization in it has loaded. Each clothing
 * gets a load request with a shared countdown callback. When the countdown reaches zero, the look
 * is set on the selection service, the editing-look and selected-clothing signals fire, and the
 * caller's callback runs.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Clothings.Signals;
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Looks.Signals;
    using strange.extensions.command.impl;

    public class LoadLookCommand : Command
    {
        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public LoadClothingVisualizationSignal LoadClothingVisualizationSignal { get; set; }

        [Inject]
        public LoadLookParams Params { get; set; }

        [Inject]
        public UpdateSelectedClothingSignal UpdateSelectedClothingSignal { get; set; }

        public override void Execute()
        {
            var look = Params.Look;
            if (look.Clothings.Count > 0)
            {
                // Retain keeps the command alive after Execute returns, until the last load
                // callback calls Release.
                Retain();

                var pendingClothingVisualizationLoaders = look.Clothings.Count;

                foreach (var clothingContext in look.Clothings)
                {
                    void Callback()
                    {
                        // All callbacks share this one captured counter. With three clothings it
                        // goes 3, 2, 1, 0, and only the call that reaches zero finishes.
                        pendingClothingVisualizationLoaders--;
                        if (pendingClothingVisualizationLoaders <= 0)
                        {
                            OnClothingVisualizationsLoaded();
                            Release();
                        }
                    }

                    LoadClothingVisualizationSignal.Dispatch(clothingContext, Callback);
                }
            }
            else
            {
                // An empty look has nothing to wait for, so it finishes at once without Retain.
                OnClothingVisualizationsLoaded();
            }
        }

        private void OnClothingVisualizationsLoaded()
        {
            ClothingSelectionService.Look = Params.Look;

            EditingLookChangedSignal.Dispatch(Params.Look);
            UpdateSelectedClothingSignal.Dispatch();

            Params.Callback?.Invoke();
        }
    }
}
