/*
 * Bound data for the designer screen. It holds observable properties for look-action visibility,
 * the fullscreen state and the current look, plus child contexts for the share and tuck buttons. A
 * change to Look is copied into ShareButton.Look, so the share button works on the look that is
 * shown. DoToggleFullscreen only raises ToggleFullscreen, and the mediator turns that into an
 * application signal.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Calsaza.Sharing.Views;
using Belterex.Catalog.Calsaza.Tuck.Views;

namespace Belterex.Catalog.Calsaza.Designer.Views
{
    public class DesignerContext : Context
    {
        #region Private

        /// <summary>
        /// Starts false, so look actions stay hidden until SetLookActionsVisibilitySignal reaches
        /// the mediator.
        /// </summary>
        private readonly Property<bool> areLookActionsVisibleProperty = new Property<bool>();

        private readonly Property<bool> isFullscreenEnabledProperty = new Property<bool>();

        private readonly Property<LookContext> lookProperty = new Property<LookContext>();

        #endregion

        #region Constructors

        public DesignerContext()
        {
            // The share button starts visible; SetShareButtonVisibilitySignal can hide it later.
            this.ShareButton = new ShareButtonContext { IsVisible = true };
            this.ToggleTuckButton = new ToggleTuckButtonContext();

            // Subscribed in the constructor, so every later Look assignment reaches the share
            // button.
            this.lookProperty.ValueChanged += OnLookChanged;
        }

        #endregion

        #region Properties

        public bool AreLookActionsVisible
        {
            get { return this.areLookActionsVisibleProperty.Value; }
            set { this.areLookActionsVisibleProperty.Value = value; }
        }

        public bool IsFullscreenEnabled
        {
            get { return this.isFullscreenEnabledProperty.Value; }
            set { this.isFullscreenEnabledProperty.Value = value; }
        }

        public LookContext Look
        {
            get { return this.lookProperty.Value; }
            set { this.lookProperty.Value = value; }
        }

        public ShareButtonContext ShareButton { get; private set; }

        public ToggleTuckButtonContext ToggleTuckButton { get; private set; }

        #endregion

        #region Events

        public event System.Action ToggleFullscreen;

        #endregion

        #region Methods

        /// <summary>
        /// Public entry point for the bound UI. It changes no state itself; IsFullscreenEnabled is
        /// only updated when the mediator reports the result.
        /// </summary>
        public void DoToggleFullscreen()
        {
            this.OnToggleFullscreen();
        }

        private void OnLookChanged()
        {
            this.ShareButton.Look = this.Look;
        }

        private void OnToggleFullscreen()
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null invocation.
            System.Action handler = this.ToggleFullscreen;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion
    }
}
