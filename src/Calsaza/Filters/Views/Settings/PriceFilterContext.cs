/*
 * Edits a price check's minimum and maximum through two ratios from 0 to 1 that a slider can bind
 * to, and exposes the matching prices. Setting a ratio recomputes its price as globalMinPrice +
 * priceRange * ratio and raises SettingsChanged. ApplySettings copies those prices into the check,
 * InitFromFilterCheck turns the check's prices back into ratios, and ResetSettings restores the
 * full range. The filter counts as active when either ratio moves away from its end of the range.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Filters.Checks;

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
    /// <summary>
    /// Context for a price filter.
    /// </summary>
    public sealed class PriceFilterContext : FilterSettingsContext<PriceFilterCheck>
    {
        #region Constructors and Destructors

        public PriceFilterContext(PriceFilterCheck priceFilterCheck) : base(priceFilterCheck)
        {
            this.globalMinPrice = priceFilterCheck.GlobalMinPrice;
            // The range is fixed at construction, e.g. global prices 10 and 110 give a range of
            // 100; equal global prices give 0.
            this.priceRange = priceFilterCheck.GlobalMaxPrice - priceFilterCheck.GlobalMinPrice;

            // These handlers are attached before InitFromFilterCheck, so ratios assigned during
            // construction can already update prices and IsActive.
            this.ratioMinProperty.ValueChanged += this.OnRatioMinChanged;
            this.ratioMaxProperty.ValueChanged += this.OnRatioMaxChanged;

            this.InitFromFilterCheck();
        }
        #endregion

        #region Public Properties

        public float PriceMax
        {
            get
            {
                return this.priceMaxProperty.Value;
            }
        }

        public float PriceMin
        {
            get
            {
                return this.priceMinProperty.Value;
            }
        }

        public float RatioMax
        {
            get
            {
                return this.ratioMaxProperty.Value;
            }

            set
            {
                this.ratioMaxProperty.Value = value;
            }
        }

        public float RatioMin
        {
            get
            {
                return this.ratioMinProperty.Value;
            }

            set
            {
                this.ratioMinProperty.Value = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override bool ApplySettings()
        {
            bool changed = false;
            // Each bound is compared and written on its own; the result is true if either bound
            // changed.
            if (this.Check.MinPrice != this.PriceMin)
            {
                this.Check.MinPrice = this.PriceMin;
                changed = true;
            }

            if (this.Check.MaxPrice != this.PriceMax)
            {
                this.Check.MaxPrice = this.PriceMax;
                changed = true;
            }

            return changed;
        }

        public override void InitFromFilterCheck()
        {
            // Maps prices to 0..1 ratios, e.g. global 10..110 with a minimum of 35 gives
            // (35-10)/100 = 0.25. A range of zero gives the full ratios 0 and 1.
            this.RatioMin = this.priceRange > 0f ? (this.Check.MinPrice - this.globalMinPrice) / this.priceRange : 0f;
            this.RatioMax = this.priceRange > 0f ? (this.Check.MaxPrice - this.globalMinPrice) / this.priceRange : 1f;

            // Prices are recomputed directly, so they match the ratios even when assigning a ratio
            // did not run the change handlers.
            this.UpdatePriceMin();
            this.UpdatePriceMax();
        }

        public override void ResetSettings()
        {
            this.RatioMin = 0f;
            this.RatioMax = 1f;

            // With ratios 0 and 1 the prices equal the global bounds, e.g. 10 and 110, and they go
            // into the check at once instead of waiting for ApplySettings.
            this.Check.MinPrice = this.PriceMin;
            this.Check.MaxPrice = this.PriceMax;

            this.OnSettingsChanged();
        }

        protected override bool CheckActiveState()
        {
            // For example, ratios 0.25 and 1 make the filter active, while exactly 0 and 1 leave
            // it inactive.
            return this.RatioMin > 0f || this.RatioMax < 1f;
        }

        #endregion

        #region Methods

        private void OnRatioMaxChanged()
        {
            this.UpdatePriceMax();
            this.OnSettingsChanged();
        }

        private void OnRatioMinChanged()
        {
            this.UpdatePriceMin();
            this.OnSettingsChanged();
        }

        private void UpdatePriceMax()
        {
            // For example, 10 + 100 * 0.8 gives a maximum price of 90.
            this.priceMaxProperty.Value = this.globalMinPrice + this.priceRange * this.RatioMax;
        }

        private void UpdatePriceMin()
        {
            this.priceMinProperty.Value = this.globalMinPrice + this.priceRange * this.RatioMin;
        }

        #endregion

        #region Fields

        private readonly float globalMinPrice;

        private readonly float priceRange;

        private readonly Property<float> priceMaxProperty = new Property<float>();

        private readonly Property<float> priceMinProperty = new Property<float>();

        private readonly Property<float> ratioMaxProperty = new Property<float>();

        private readonly Property<float> ratioMinProperty = new Property<float>();

        #endregion
    }
}
