namespace Belterex.Catalog.Calsaza.ScreenKeyboard.Views
{
    using System.Linq;
    using Belterex.Catalog.Calsaza.ShoppingCart.Views;
    using Slash.Unity.DataBind.StrangeIoC;
    using TMPro;
    using UnityEngine;

    /// <summary>
    /// Joins the keyboard to the shopping cart's order form in the cart's scene: the keyboard serves
    /// the form's fields and works on the cart's keyboard context, which only mobile web builds
    /// have. The keyboard's text goes into the field it is open for.
    /// </summary>
    public class ScreenKeyboardMediator : DataContextMediator<ScreenKeyboardView, ScreenKeyboardContext>
    {
        private static readonly string[] OrderFormFields = { "Name", "Mail", "Phone", "Message" };

        public override void OnRegister()
        {
            base.OnRegister();

            ShoppingCartView cart = Object.FindObjectOfType<ShoppingCartView>();
            // The form's fields, one per entry of the order, where the scene lists none.
            if (this.View.InputFields.Length == 0)
            {
                this.View.InputFields = OrderFormFields.Select(name => CreateInputField(name, cart.transform)).ToArray();
            }
            this.Context = cart.Context.ScreenKeyboard;
        }

        protected override void RegisterContext(ScreenKeyboardContext context)
        {
            context.RegisterListener("Text", this.OnTextChanged);
        }

        protected override void UnregisterContext(ScreenKeyboardContext context)
        {
            context.RemoveListener("Text", this.OnTextChanged);
        }

        private static TMP_InputField CreateInputField(string name, Transform form)
        {
            GameObject field = new GameObject(name);
            field.transform.SetParent(form, false);
            return field.AddComponent<TMP_InputField>();
        }

        private void OnTextChanged(object text)
        {
            this.View.Text = (string)text;
        }
    }
}
