/*
 * Connects the input fields listed in InputFields to the on-screen keyboard. Registering a context
 * adds a tap trigger to each field. A tap opens the keyboard for that field by copying the field's
 * text into the context and showing the keyboard. From then on, writes to Text go into the chosen
 * field, which ScreenKeyboardMediator does whenever the context's text changes.
 */
namespace Belterex.Catalog.Calsaza.ScreenKeyboard.Views
{
    using System.Collections.Generic;
    using Slash.Unity.DataBind.StrangeIoC;
    using Slash.Unity.GestureInput.Sources;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;

    public class ScreenKeyboardView : DataContextView<ScreenKeyboardContext>
    {
        public TMP_InputField[] InputFields;

        private TMP_InputField selectedInputField;

        public string Text
        {
            get
            {
                // Before any field has been opened, reading gives an empty string and writing is
                // ignored.
                return this.selectedInputField != null ? this.selectedInputField.text : string.Empty;
            }

            set
            {
                if (this.selectedInputField != null)
                {
                    this.selectedInputField.text = value;
                    // Makes the field redraw its displayed text right after the programmatic
                    // change.
                    this.selectedInputField.ForceLabelUpdate();
                }
            }
        }

        public void Close()
        {
            this.Context.IsVisible = false;
        }

        public void Open(TMP_InputField inputField)
        {
            this.selectedInputField = inputField;
            // The keyboard starts from the field's text, not from the field it was open for before.
            this.Context.Text = inputField.text;
            this.Context.IsVisible = true;
        }

        protected override void RegisterContext(ScreenKeyboardContext context)
        {
            base.RegisterContext(context);

            foreach (var inputField in this.InputFields)
            {
                // A field that already has a TriggerSource keeps its own settings; only a newly
                // added trigger is limited to the Tap gesture.
                var triggerSource = inputField.GetComponent<TriggerSource>();
                if (triggerSource == null)
                {
                    triggerSource = inputField.gameObject.AddComponent<TriggerSource>();
                    triggerSource.ValidButtons = new List<string> { "Tap" };
                }

                triggerSource.Trigger.AddListener(() => this.Open(inputField));
            }
        }
    }
}
