/*
 * Bindable entry for one colour variant of a clothing item; DoSelect, callable from bound UI,
 * raises Select with this instance so a listener knows which variant was picked.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingColorSelection.Views
{
    public class ClothingColorVariantContext : Context
    {
        public ClothingContext Clothing { get; set; }

        public Color Color { get; set; }

        public event Action<ClothingColorVariantContext> Select;

        public void DoSelect()
        {
            this.OnSelect();
        }

        private void OnSelect()
        {
            var handler = this.Select;
            if (handler != null) handler(this);
        }
    }
}
