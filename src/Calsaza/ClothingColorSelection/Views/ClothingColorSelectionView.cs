/*
 * Links a horizontal drag handle to a colour bar's open state in a data-bound context. While
 * enabled, the view listens to the dragger: each position change sets the context's IsBarOpen from
 * the drag root's x position and raises BarPositionChanged, and each change in control is copied
 * into IsControlled. Once a context is registered, the view also listens to it: open-state changes
 * are raised again as OpenStateChanged, a CloseBar request tweens the handle back to its minimum,
 * and the colour bar's Width becomes the dragger's maximum position.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Slash.Unity.GestureInput.Dragging;
using System;
using UnityEngine;
using Belterex.Catalog.Calsaza.LayerStack.Views;

namespace Belterex.Catalog.Calsaza.ClothingColorSelection.Views
{
    public class ClothingColorSelectionView : DataContextView<ClothingColorSelectionContext>
    {
        #region Public Fields

        /// <summary>
        /// Used only to animate the handle closed; OnCloseBar does nothing unless both this and
        /// Dragger are assigned.
        /// </summary>
        public AutoTweenDragger AutoTweenDragger;
        public TransformHorizontalDragger Dragger;

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing value for IsControlled, kept so the setter can compare and raise its event only
        /// on a real change.
        /// </summary>
        private bool isControlled;

        #endregion

        #region Public Properties

        public float BarPositionRatio => this.Dragger != null ? this.Dragger.PositionRatio : 0f;

        /// <summary>
        /// Reads the dragger directly, while IsControlled only follows the dragger's events during
        /// the time the view is enabled.
        /// </summary>
        public bool IsActive => this.Dragger != null && this.Dragger.IsControlled;

        public bool IsBarOpen => this.Context != null ? this.Context.IsBarOpen : false;

        public bool IsControlled
        {
            get { return this.isControlled; }
            set
            {
                // Setting the same value again is ignored, so ControlledStateChanged is raised
                // only on transitions.
                if (value == this.isControlled) return;
                this.isControlled = value;
                this.OnControlledStateChanged();
            }
        }

        #endregion

        #region Public Events

        public event Action BarPositionChanged;

        public event Action ControlledStateChanged;

        public event Action OpenStateChanged;

        #endregion

        #region Public Methods and Operators

        public void OnDisable()
        {
            // Paired with the subscriptions in OnEnable, so a disabled view stops writing drag
            // positions into the context.
            if (this.Dragger != null)
            {
                this.Dragger.PositionChanged -= this.OnDragPositionChanged;
                this.Dragger.ControlStateChanged -= this.OnDraggerControlStateChanged;
            }
        }

        public void OnEnable()
        {
            if (this.Dragger != null)
            {
                this.Dragger.PositionChanged += this.OnDragPositionChanged;
                this.Dragger.ControlStateChanged += this.OnDraggerControlStateChanged;
            }
        }

        public void SetEnabled(bool isEnabled)
        {
            if (this.Dragger != null) this.Dragger.enabled = isEnabled;
        }

        #endregion

        #region Methods

        protected virtual void OnBarPositionChanged()
        {
            var handler = this.BarPositionChanged;
            if (handler != null) handler();
        }

        protected virtual void OnControlledStateChanged()
        {
            var handler = this.ControlledStateChanged;
            if (handler != null) handler();
        }

        protected virtual void OnOpenStateChanged()
        {
            var handler = this.OpenStateChanged;
            if (handler != null) handler();
        }

        protected override void RegisterContext(ClothingColorSelectionContext context)
        {
            base.RegisterContext(context);

            context.IsBarOpenProperty.ValueChanged += this.OnOpenStateChanged;
            context.CloseBar += this.OnCloseBar;

            // Listens by the property name Width on the colour bar context; the removal in
            // UnregisterContext must use the same name and handler.
            context.ColorBar.RegisterListener("Width", this.OnColorBarWidthChanged);
        }

        protected override void UnregisterContext(ClothingColorSelectionContext context)
        {
            base.UnregisterContext(context);

            context.IsBarOpenProperty.ValueChanged -= this.OnOpenStateChanged;
            context.CloseBar -= this.OnCloseBar;

            context.ColorBar.RemoveListener("Width", this.OnColorBarWidthChanged);
        }

        private void OnCloseBar()
        {
            if (this.AutoTweenDragger != null && this.Dragger != null)
            {
                this.AutoTweenDragger.TweenBar(this.Dragger.MinPosition);
            }
        }

        private void OnColorBarWidthChanged(object value)
        {
            if (this.Dragger != null)
            {
                // The boxed value is unboxed as float, matching ColorBarContext.Width; the new
                // width becomes the furthest the bar can be dragged open.
                this.Dragger.MaxPosition = (float)value;

                // An open bar is moved to the new maximum so it stays fully open after a width
                // change; a closed bar stays where it is.
                if (this.Context.IsBarOpen) this.Dragger.MoveTo(this.Dragger.MaxPosition);
            }
        }

        private void OnDraggerControlStateChanged()
        {
            this.IsControlled = this.Dragger.IsControlled;
        }

        private void OnDragPositionChanged()
        {
            // The bar counts as open only when the drag root sits right of its origin: x = 0 gives
            // false, x = 0.5 gives true.
            this.Context.IsBarOpen = this.Dragger.DragRoot.localPosition.x > 0f;
            this.OnBarPositionChanged();
        }

        #endregion
    }
}
