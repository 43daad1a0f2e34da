/*
 * Holds the bindable state of a product picker, a collection of button contexts and a visibility
 * flag, and turns user actions into events. A collection observer hooks each button's Select event
 * as the button enters the collection and unhooks it as it leaves. A tap on any button therefore
 * reaches OnSelectProductSelectionButton, which chooses between a reload and a selection. The Do
 * methods raise the next and previous events, and a subscriber such as ProductSelectionMediator
 * handles all four events.
 */
namespace Belterex.Catalog.Calsaza.ProductSelection.Views
{
    using System;
    using Slash.Collections.Extensions;
    using Slash.Unity.DataBind.Core.Data;
    using Slash.Unity.DataBind.Foundation.Utils;
    using UnityEngine;
    using UnityEngine.UI;
    using Context = Slash.Unity.DataBind.Core.Data.Context;

    public class ProductSelectionContext : Context
    {
        /// <summary>
        /// Keeps the Select subscriptions in step with Buttons; without it, buttons added later
        /// would never report a tap.
        /// </summary>
        private readonly CollectionObserver<ProductSelectionButtonContext> buttonsObserver = new CollectionObserver<ProductSelectionButtonContext>();

        private readonly Property<Collection<ProductSelectionButtonContext>> buttonsProperty =
            new Property<Collection<ProductSelectionButtonContext>>(new Collection<ProductSelectionButtonContext>());

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        public ProductSelectionContext()
        {
            this.buttonsObserver.RegisterItem += button => button.Select += this.OnSelectProductSelectionButton;
            // Removed buttons are unhooked here, so a button taken out of the collection can no
            // longer raise a selection.
            this.buttonsObserver.UnregisterItem += button => button.Select -= this.OnSelectProductSelectionButton;
            // Both handlers are attached before Init runs, and Buttons is still empty here because
            // field initializers run before the constructor body.
            this.buttonsObserver.Init(this.Buttons);
        }

        public event Action<ProductSelectionButtonContext> ReloadProduct;

        public event Action SelectNextClothing;

        public event Action SelectPrevClothing;

        public event Action<object> SelectProduct;

        public Collection<ProductSelectionButtonContext> Buttons
        {
            get
            {
                return this.buttonsProperty.Value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisibleProperty.Value;
            }

            set
            {
                this.isVisibleProperty.Value = value;
            }
        }

        public void DoSelectNextClothing()
        {
            this.OnSelectNextClothing();
        }

        public void DoSelectPrevClothing()
        {
            this.OnSelectPrevClothing();
        }

        protected virtual void OnReloadProduct(ProductSelectionButtonContext productSelectionButton)
        {
            // Copying the delegate before the null check means a handler removed between the check
            // and the call cannot cause a null invocation.
            var handler = this.ReloadProduct;
            if (handler != null)
            {
                handler(productSelectionButton);
            }
        }

        private void OnSelectNextClothing()
        {
            var handler = this.SelectNextClothing;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnSelectPrevClothing()
        {
            var handler = this.SelectPrevClothing;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnSelectProduct(object product)
        {
            var handler = this.SelectProduct;
            if (handler != null)
            {
                handler(product);
            }
        }

        /// <summary>
        /// A button that is still loading ignores the tap, and one whose load failed asks for a
        /// reload instead of being selected. For example, a tap on a failed button raises
        /// ReloadProduct with that button and raises no SelectProduct.
        /// </summary>
        private void OnSelectProductSelectionButton(ProductSelectionButtonContext button)
        {
            if (button.IsLoading)
            {
                return;
            }

            if (button.HasLoadingFailed)
            {
                this.OnReloadProduct(button);
            }
            else
            {
                this.OnSelectProduct(button.Product);
            }
        }
    }
}
