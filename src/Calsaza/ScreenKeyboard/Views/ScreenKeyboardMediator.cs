namespace Belterex.Catalog.Calsaza.ScreenKeyboard.Views
{
    using Slash.Unity.DataBind.StrangeIoC;

    /// <summary>
    /// The keyboard's text goes into the field it is open for. In the cart's scene the view works on
    /// the cart's keyboard context, which only mobile web builds have.
    /// </summary>
    public class ScreenKeyboardMediator : DataContextMediator<ScreenKeyboardView, ScreenKeyboardContext>
    {
        protected override void RegisterContext(ScreenKeyboardContext context)
        {
            context.RegisterListener("Text", this.OnTextChanged);
        }

        protected override void UnregisterContext(ScreenKeyboardContext context)
        {
            context.RemoveListener("Text", this.OnTextChanged);
        }

        private void OnTextChanged(object text)
        {
            this.View.Text = (string)text;
        }
    }
}
