/*
 * Keeps the layer stack's buttons in step with the look being edited and turns button events into
 * app-wide signals. On registration it builds one button per layer of the current look. It then
 * follows added, replaced and removed layers, look switches, variant changes and visibility
 * requests. Each button is created with the mediator's handlers attached and its thumbnail
 * loading. Those handlers are detached again only in RemoveLayerButton.
 */
namespace Belterex.Catalog.Calsaza.LayerStack.Views {
    using Slash.Unity.DataBind.StrangeIoC;
    using System.Linq;
    using UnityEngine;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Clothings.Services;
    using Belterex.Catalog.Core.ClothingVariants.Signals;
    using Belterex.Catalog.Core.Looks.Commands;
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Looks.Signals;
    using Belterex.Catalog.Core.LookEditor.Signals;
    using Belterex.Catalog.Core.ClothingDetails.Signals;
    using Belterex.Catalog.Calsaza.Application.Data;
    using Belterex.Catalog.Calsaza.LayerStack.Signals;

    public class LayerStackMediator : DataContextMediator<LayerStackView, LayerStackContext> {
        #region Public Properties

        [Inject]public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

        [Inject]public ClothingContextService ClothingContextService { get; set; }

        [Inject]public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]public ClothingVariantChangedSignal ClothingVariantChangedSignal { get; set; }

        [Inject]public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]public HighlightClothingSignal HighlightClothingSignal { get; set; }

        [Inject]public LoadLookLayerSignal LoadLookLayerSignal { get; set; }

        [Inject]public LookLayerAddedSignal LookLayerAddedSignal { get; set; }

        [Inject]public LookLayerRemovedSignal LookLayerRemovedSignal { get; set; }

        [Inject]public LookLayerReplacedSignal LookLayerReplacedSignal { get; set; }

        [Inject]public RemoveClothingSignal RemoveClothingSignal { get; set; }

        [Inject]public SetLayerStackVisibilitySignal SetLayerStackVisibilitySignal { get; set; }

        [Inject]public ShowClothingDetailsSignal ShowClothingDetailsSignal { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void OnRegister() {
            base.OnRegister();

            // Assigning Context is what leads to RegisterContext below, with visibility on by
            // default.
            this.Context = new LayerStackContext { IsVisible = true };
        }

        #endregion

        #region Methods

        protected override void RegisterContext(LayerStackContext context) {
            base.RegisterContext(context);

            // Buttons for the existing look are built before listeners are attached. A null look
            // gives an empty stack.
            this.InitLayerButtons(this.ClothingSelectionService.Look?.Layers);
            this.LookLayerAddedSignal.AddListener(this.OnLookLayerAdded);
            this.LookLayerReplacedSignal.AddListener(this.OnLookLayerReplaced);
            this.LookLayerRemovedSignal.AddListener(this.OnLookLayerRemoved);
            this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
            this.SetLayerStackVisibilitySignal.AddListener(this.OnSetLayerStackVisibility);
            this.ClothingVariantChangedSignal.AddListener(this.OnClothingVariantChanged);
        }

        protected override void UnregisterContext(LayerStackContext context) {
            base.UnregisterContext(context);

            this.LookLayerAddedSignal.RemoveListener(this.OnLookLayerAdded);
            this.LookLayerReplacedSignal.RemoveListener(this.OnLookLayerReplaced);
            this.LookLayerRemovedSignal.RemoveListener(this.OnLookLayerRemoved);
            this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
            this.SetLayerStackVisibilitySignal.RemoveListener(this.OnSetLayerStackVisibility);
            this.ClothingVariantChangedSignal.RemoveListener(this.OnClothingVariantChanged);
        }

        /// <summary>
        /// The thumbnail load starts before the button is inserted. The thumbnail is set
        /// asynchronously when the coroutine completes.
        /// </summary>
        private void AddLayerButton(Core.Looks.Contexts.LookLayerContext layer, int insertIndex) {
            ClothingContext clothing = layer.Clothing;
            var layerButton = new LayerButtonContext(layer, clothing, this.ClothingContextService.FindClothingVariants(clothing));
            layerButton.FocusGained += this.OnFocusGained;
            layerButton.FocusLost += this.OnFocusLost;
            layerButton.Remove += this.OnRemoveClothing;
            layerButton.Select += this.OnSelectClothing;
            layerButton.Reload += this.OnReloadLayer;
            this.UpdateThumbnail(layerButton);

            this.Context.LayerButtons.Insert(insertIndex, layerButton);
        }

        /// <summary>
        /// Rebuilds the stack from scratch. Sequential indices 0, 1, 2 insert the buttons in the
        /// same order as the layers.
        /// </summary>
        private void InitLayerButtons(System.Collections.Generic.IEnumerable<Core.Looks.Contexts.LookLayerContext> layers) {
            this.Context.LayerButtons.Clear();
            if (layers == null) return;

            var insertIndex = 0;
            foreach (Core.Looks.Contexts.LookLayerContext layer in layers) {
                this.AddLayerButton(layer, insertIndex);
                insertIndex++;
            }
        }

        /// <summary>
        /// This can arrive while no context is registered, in which case it is ignored.
        /// </summary>
        private void OnClothingVariantChanged(ClothingVariantChangedData data) {
            if (this.Context == null) {
                return;
            }

            // The button is found through the clothing it currently shows, so the previous variant
            // must be the one it holds.
            LayerButtonContext buttonToUpdate = this.Context.LayerButtons.FirstOrDefault(button => button.Clothing == data.PreviousClothingVariant);
            if (buttonToUpdate == null) {
                Debug.LogWarningFormat("No layer button found for replaced clothing variant '{0}'", data.PreviousClothingVariant);
                return;
            }

            ClothingContext newClothing = data.CurrentClothingVariant;
            // Setting Clothing also updates the color selection through OnClothingChanged. A new
            // thumbnail is loaded for the new variant.
            buttonToUpdate.Clothing = newClothing;
            this.UpdateThumbnail(buttonToUpdate);
            buttonToUpdate.ClothingColorSelection.Clothing = newClothing;
        }

        private void OnEditingLookChanged(Core.Looks.LookContext look) {
            this.InitLayerButtons(look?.Layers);
        }

        private void OnFocusGained(LayerButtonContext layerButton) {
            this.HighlightClothingSignal.Dispatch(layerButton.Clothing);
        }

        /// <summary>
        /// Dispatching null signals that no clothing is highlighted.
        /// </summary>
        private void OnFocusLost(LayerButtonContext layerButton) {
            this.HighlightClothingSignal.Dispatch(null);
        }

        private void OnLookLayerAdded(Core.Looks.LookContext look, Core.Looks.Contexts.LookLayerContext layer, int insertIndex) {
            this.AddLayerButton(layer, insertIndex);
        }

        private void OnLookLayerRemoved(Core.Looks.LookContext look, Core.Looks.Contexts.LookLayerContext layer) {
            this.RemoveLayerButton(layer);
        }

        private void OnLookLayerReplaced(Core.Looks.LookContext look, Core.Looks.Contexts.LookLayerContext newLayer) {
            // A replaced layer is a different object, so the match uses the layer index rather
            // than the reference. The first button with that index wins.
            LayerButtonContext buttonToUpdate = this.Context.LayerButtons.FirstOrDefault(button => button.Layer.Index == newLayer.Index);
            if (buttonToUpdate == null) {
                Debug.LogWarningFormat("No layer button found for replaced layer");
                return;
            }

            buttonToUpdate.Layer = newLayer;
        }

        private void OnReloadLayer(LayerButtonContext layerButton) {
            // The reload signal carries a callback that refreshes the thumbnail once the layer has
            // loaded again.
            this.LoadLookLayerSignal.Dispatch(new LoadLookLayerParams {
                LookLayer = layerButton.Layer, OnSuccess = () => this.UpdateThumbnail(layerButton)
            });
        }

        private void OnRemoveClothing(LayerButtonContext layerButton) {
            this.RemoveClothingSignal.Dispatch(layerButton.Clothing);
        }

        private void OnSelectClothing(LayerButtonContext layerButton) {
            this.ShowClothingDetailsSignal.Dispatch(layerButton.Clothing);
        }

        private void OnSetLayerStackVisibility(bool isVisible) {
            this.Context.IsVisible = isVisible;
        }

        private void RemoveLayerButton(Core.Looks.Contexts.LookLayerContext layer) {
            // Matches by the layer reference, so the removed layer must be the same object the
            // button was created with.
            LayerButtonContext buttonToRemove = this.Context.LayerButtons.FirstOrDefault(button => button.Layer == layer);
            if (buttonToRemove == null) {
                Debug.LogWarningFormat("No layer button found for removed layer {0}", layer);
                return;
            }

            // Every handler attached in AddLayerButton is detached before removal, so a discarded
            // button no longer reaches the mediator.
            buttonToRemove.FocusGained -= this.OnFocusGained;
            buttonToRemove.FocusLost -= this.OnFocusLost;
            buttonToRemove.Remove -= this.OnRemoveClothing;
            buttonToRemove.Select -= this.OnSelectClothing;
            buttonToRemove.Reload -= this.OnReloadLayer;
            this.Context.LayerButtons.Remove(buttonToRemove);
        }

        private void UpdateThumbnail(LayerButtonContext layerButton) {
            // The load runs as a coroutine on this mediator. A failure only logs and leaves the
            // previous thumbnail in place.
            this.StartCoroutine(this.ClothingAssetBundleService.LoadClothingThumbnail(layerButton.Clothing.Config,
                thumbnail => {
                    layerButton.Thumbnail = new RawPicture(thumbnail.Texture, thumbnail.TextureSize);
                }, exception => { Debug.LogErrorFormat("Failed to load thumbnail for layer button {0}", layerButton); }));
        }

        #endregion
    }
}
