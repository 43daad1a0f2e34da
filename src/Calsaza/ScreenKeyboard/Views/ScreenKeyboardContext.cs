/*
 * Holds the bindable state of the on-screen keyboard: the text being edited and whether the
 * keyboard is shown. DoClose only hides the keyboard and leaves Text unchanged. ScreenKeyboardView
 * sets both values when the keyboard opens for a field, and ScreenKeyboardMediator copies Text
 * changes into that field.
 */
namespace Belterex.Catalog.Calsaza.ScreenKeyboard.Views
{
    using Slash.Unity.DataBind.Core.Data;
    using Context = Slash.Unity.DataBind.Core.Data.Context;

    public class ScreenKeyboardContext : Context
    {
        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        private readonly Property<string> textProperty = new Property<string>();

        public string Text
        {
            get
            {
                return this.textProperty.Value;
            }

            set
            {
                this.textProperty.Value = value;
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

        public void DoClose()
        {
            this.IsVisible = false;
        }
    }
}
