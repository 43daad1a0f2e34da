/*
 * On context registration, allows changing the selected category only when no network state is
 * attached or that state has authority, so without a network state selection starts out editable
 * locally.
 */
using JetBrains.Annotations;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCategories.Network;

namespace Belterex.Catalog.Core.ClothingCategories.Views
{
    public class ClothingCategorySelectionView : DataContextView<ClothingCategorySelectionContext>
    {
        [CanBeNull]
        public ClothingCategorySelectionNetworkState NetworkState;

        protected override void RegisterContext(ClothingCategorySelectionContext context)
        {
            base.RegisterContext(context);

            context.CanChangeSelectedCategory = this.NetworkState == null || this.NetworkState.hasAuthority;
        }
    }
}
