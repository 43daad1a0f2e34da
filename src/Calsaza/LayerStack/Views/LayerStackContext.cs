/*
 * Holds the layer stack's bindable state: the ordered layer buttons, a visibility flag, and a
 * derived flag that is true while any button's color bar is open. In the constructor, an
 * any-filter watches every button's IsBarOpenProperty and copies its result into the read-only
 * IsAnyColorSelectionOpen.
 */
namespace Belterex.Catalog.Calsaza.LayerStack.Views {
    using Slash.Unity.DataBind.Core.Data;
    using Slash.Unity.DataBind.Foundation.Filters;

    public class LayerStackContext : Context {
        #region Fields

        private readonly Property<bool> isAnyColorSelectionOpenProperty = new Property<bool>();

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        /// <summary>
        /// Created once and never replaced, since LayerButtons has no setter. Callers change its
        /// contents in place, which keeps the any-filter attached to the same collection.
        /// </summary>
        private readonly Property<Collection<LayerButtonContext>> layerButtonsProperty = new Property<Collection<LayerButtonContext>>(new Collection<LayerButtonContext>());

        #endregion

        #region Constructors and Destructors

        public LayerStackContext() {
            // The filter is built over the current collection instance, so it sees buttons that
            // are inserted or removed later.
            var anyFilter = new CollectionAnyFilter<LayerButtonContext>(this.LayerButtons, layerButton => layerButton.ClothingColorSelection.IsBarOpenProperty);
            anyFilter.ValueChanged += () => this.isAnyColorSelectionOpenProperty.Value = anyFilter.Value;
        }

        #endregion

        #region Public Properties

        public bool IsAnyColorSelectionOpen {
            get { return this.isAnyColorSelectionOpenProperty.Value; }
        }

        public bool IsVisible {
            get { return this.isVisibleProperty.Value; }

            set { this.isVisibleProperty.Value = value; }
        }

        public Collection<LayerButtonContext> LayerButtons {
            get { return this.layerButtonsProperty.Value; }
        }

        #endregion
    }
}
