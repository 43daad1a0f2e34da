namespace Belterex.Catalog.Calsaza.ScreenKeyboard.Views
{
    using Slash.Unity.DataBind.StrangeIoC;

    /// <summary>
    /// Links the keyboard view to its context with no extra behaviour.
    /// </summary>
    public class ScreenKeyboardMediator : DataContextMediator<ScreenKeyboardView, ScreenKeyboardContext>
    {
    }
}
