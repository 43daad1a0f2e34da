/*
 * Presents a clothing's color variants as selectable entries and forwards a chosen entry's
 * clothing through the Select event. The constructor builds the variant list and wires its
 * handlers once, then creates an empty color bar context. The bar's open flag is exposed both as a
 * value and as its Property, so other code can observe its changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingColorSelection.Views
{
    public class ClothingColorSelectionContext : Context
    {
        private readonly Property<ClothingContext> clothingProperty = new Property<ClothingContext>();

        private readonly Property<bool> isBarOpenProperty = new Property<bool>();

        public ClothingColorSelectionContext(IEnumerable<ClothingContext> variants)
        {
            // Each entry copies the variant's color at construction, so a later color change on
            // the clothing is not reflected. A null sequence makes Select throw
            // ArgumentNullException.
            this.Variants = variants.Select(variant => new ClothingColorVariantContext
            {
                Clothing = variant,
                Color = variant.Color
            }).ToList();

            // Only the variants passed to the constructor are wired; entries added to Variants
            // later never reach the Select event.
            foreach (var variant in this.Variants)
            {
                variant.Select += this.OnSelect;
            }

            this.ColorBar = new ColorBarContext();
        }

        public ClothingContext Clothing
        {
            get { return this.clothingProperty.Value; }
            set { this.clothingProperty.Value = value; }
        }

        public ColorBarContext ColorBar { get; private set; }

        public bool IsBarOpen
        {
            get { return this.isBarOpenProperty.Value; }
            set { this.isBarOpenProperty.Value = value; }
        }

        public Property<bool> IsBarOpenProperty
        {
            get { return this.isBarOpenProperty; }
        }

        public List<ClothingColorVariantContext> Variants { get; private set; }

        public event Action CloseBar;

        public event Action<ClothingContext> Select;

        public void DoCloseBar()
        {
            this.OnCloseBar();
        }

        protected virtual void OnCloseBar()
        {
            var handler = this.CloseBar;
            if (handler != null)
            {
                handler();
            }
        }

        protected virtual void OnSelect(ClothingContext clothing)
        {
            var handler = this.Select;
            if (handler != null)
            {
                handler(clothing);
            }
        }

        /// <summary>
        /// Unwraps the entry and passes its clothing to the virtual overload that raises Select.
        /// </summary>
        private void OnSelect(ClothingColorVariantContext variant)
        {
            this.OnSelect(variant.Clothing);
        }
    }
}
