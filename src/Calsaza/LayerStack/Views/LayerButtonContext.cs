/*
 * Backs one button in the layer stack with bindable data for a look layer, its clothing and a
 * thumbnail, plus child contexts for picking a color variant and removing the clothing. The view
 * calls the Do* methods, and each one raises a matching event with this button as its argument.
 * The owning mediator subscribes to those events and turns them into app-wide signals. When
 * Clothing changes, the new value is pushed into the color selection so both stay in sync.
 */
namespace Belterex.Catalog.Calsaza.LayerStack.Views {
    using Slash.Unity.DataBind.Core.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Looks.Contexts;
    using Belterex.Catalog.Calsaza.Application.Data;
    using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;

    public class LayerButtonContext : Context {

        #region Fields

        /// <summary>
        /// Each Property raises change notifications that data-bound views observe, which a plain
        /// field would not.
        /// </summary>
        private readonly Property<ClothingContext> clothingProperty = new Property<ClothingContext>();
        private readonly Property<LookLayerContext> layerProperty = new Property<LookLayerContext>();
        private readonly Property<RawPicture> thumbnailProperty = new Property<RawPicture>();
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The variants argument is enumerated once into a list. LINQ's ToList throws if variants
        /// is null.
        /// </summary>
        public LayerButtonContext(LookLayerContext layer, ClothingContext clothing, IEnumerable<ClothingContext> variants) {
            this.Layer = layer;

            this.ClothingColorSelection = new ClothingColorSelectionContext(variants.ToList());

            this.ClothingRemoval = new ClothingRemovalContext();
            // Removal requests from the child context are forwarded through this button's own
            // Remove event.
            this.ClothingRemoval.Remove += this.OnRemove;

            // The handler is subscribed before the first assignment. This lets that assignment run
            // OnClothingChanged and hand the initial clothing to the color selection.
            this.clothingProperty.ValueChanged += this.OnClothingChanged;
            this.Clothing = clothing;
        }

        #endregion

        #region Public Events

        public event Action<LayerButtonContext> FocusGained;

        public event Action<LayerButtonContext> FocusLost;

        public event Action<LayerButtonContext> Reload;

        public event Action<LayerButtonContext> Remove;

        public event Action<LayerButtonContext> Select;

        #endregion

        #region Public Properties

        public ClothingContext Clothing {
            get { return this.clothingProperty.Value; }

            set { this.clothingProperty.Value = value; }
        }

        public ClothingColorSelectionContext ClothingColorSelection { get; private set; }

        public ClothingRemovalContext ClothingRemoval { get; private set; }

        /// <summary>
        /// When true, DoSelect raises no Select event. It does not block the reload path for a
        /// layer that failed to load.
        /// </summary>
        public bool DisableSelection { get; set; }

        public LookLayerContext Layer {
            get { return this.layerProperty.Value; }

            set { this.layerProperty.Value = value; }
        }

        public RawPicture Thumbnail {
            get { return this.thumbnailProperty.Value; }

            set { this.thumbnailProperty.Value = value; }
        }

        #endregion

        #region Public Methods and Operators

        public void DoFocusGained() {
            this.OnFocusGained();
        }

        public void DoFocusLost() {
            this.OnFocusLost();
        }

        public void DoRemove() {
            this.OnRemove();
        }

        /// <summary>
        /// A layer whose loading failed turns a tap into a reload request, whatever
        /// DisableSelection is set to. Layer must be set here, or the HasLoadingFailed check
        /// throws.
        /// </summary>
        public void DoSelect() {
            if (this.Layer.HasLoadingFailed) {
                this.OnReload();
                return;
            }

            if (!this.DisableSelection) {
                this.OnSelect();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation. The other raisers below follow the same
        /// pattern.
        /// </summary>
        protected virtual void OnReload() {
            Action<LayerButtonContext> handler = this.Reload;
            if (handler != null) {
                handler(this);
            }
        }

        /// <summary>
        /// Runs on every change to the clothing property, including the one made in the
        /// constructor.
        /// </summary>
        private void OnClothingChanged() {
            this.ClothingColorSelection.Clothing = this.Clothing;
        }

        private void OnFocusGained() {
            Action<LayerButtonContext> handler = this.FocusGained;
            if (handler != null) {
                handler(this);
            }
        }

        private void OnFocusLost() {
            Action<LayerButtonContext> handler = this.FocusLost;
            if (handler != null) {
                handler(this);
            }
        }

        private void OnRemove() {
            Action<LayerButtonContext> handler = this.Remove;
            if (handler != null) {
                handler(this);
            }
        }

        private void OnSelect() {
            Action<LayerButtonContext> handler = this.Select;
            if (handler != null) {
                handler(this);
            }
        }

        #endregion
    }
}
