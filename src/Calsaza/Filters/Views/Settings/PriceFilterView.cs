/*
 * Keeps a range slider and a price filter context in sync in both directions. While the component
 * is enabled, slider events write the slider's minimum and maximum into the context's ratios;
 * listeners on the context's RatioMin and RatioMax write context changes back into the slider.
 * Each path returns or skips without error when no slider is assigned.
 */
using Slash.Unity.Common.UI;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
    /// <summary>
    /// Context holder for <see cref="PriceFilterContext" />.
    /// </summary>
    public class PriceFilterView : DataContextView<PriceFilterContext>
    {
        #region Public Fields

        public RangeSlider Slider;

        #endregion

        #region Methods

        protected void OnDisable()
        {
            if (this.Slider == null)
            {
                return;
            }

            this.Slider.MinValueChanged -= this.OnMinValueChanged;
            this.Slider.MaxValueChanged -= this.OnMaxValueChanged;
        }

        /// <summary>
        /// Slider events are attached in OnEnable and detached in OnDisable, so a disabled view
        /// does not write into its context.
        /// </summary>
        protected void OnEnable()
        {
            if (this.Slider == null)
            {
                return;
            }

            this.Slider.MinValueChanged += this.OnMinValueChanged;
            this.Slider.MaxValueChanged += this.OnMaxValueChanged;
        }

        protected override void RegisterContext(PriceFilterContext context)
        {
            base.RegisterContext(context);

            // These listener names must match PriceFilterContext's RatioMin and RatioMax property
            // names.
            context.RegisterListener("RatioMin", this.OnContextRatioMinChanged);
            context.RegisterListener("RatioMax", this.OnContextRatioMaxChanged);

            if (this.Slider != null)
            {
                // The slider takes the context's current ratios as soon as a context is
                // registered.
                this.Slider.MinValue = context.RatioMin;
                this.Slider.MaxValue = context.RatioMax;
            }
        }

        protected override void UnregisterContext(PriceFilterContext context)
        {
            base.UnregisterContext(context);

            context.RemoveListener("RatioMin", this.OnContextRatioMinChanged);
            context.RemoveListener("RatioMax", this.OnContextRatioMaxChanged);
        }

        private void OnContextRatioMaxChanged(object newValue)
        {
            if (this.Slider != null)
            {
                // The value is read from the context rather than from newValue.
                this.Slider.MaxValue = Context.RatioMax;
            }
        }

        private void OnContextRatioMinChanged(object newValue)
        {
            if (this.Slider != null)
            {
                this.Slider.MinValue = Context.RatioMin;
            }
        }

        private void OnMaxValueChanged()
        {
            // Until a context is registered, slider moves are ignored.
            if (this.Context != null)
            {
                this.Context.RatioMax = this.Slider.MaxValue;
            }
        }

        private void OnMinValueChanged()
        {
            if (this.Context != null)
            {
                this.Context.RatioMin = this.Slider.MinValue;
            }
        }

        #endregion
    }
}
