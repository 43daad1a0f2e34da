/*
 * Item setter that mirrors a bound bool into a private field. It registers the binding on Init and
 * removes it on Deinit.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Setters;

namespace Belterex.Catalog.Core.Clothings.Views
{
    public class ClothingViewer : GameObjectItemsSetter
    {
        public DataBinding IsOn;

        private bool isOn = false;

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.IsOn);
        }

        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.IsOn);
        }

        public override void Disable()
        {
            base.Disable();

            this.IsOn.ValueChanged -= this.OnIsOnChanged;
        }

        /// <summary>
        /// The handler is attached on enable, and the current value is read at once, so the field
        /// is right before any change event fires. Disable detaches the handler again.
        /// </summary>
        public override void Enable()
        {
            base.Enable();

            this.IsOn.ValueChanged += this.OnIsOnChanged;
            this.SetIsOn(this.IsOn.GetValue<bool>());
        }

        private void OnIsOnChanged()
        {
            this.SetIsOn(this.IsOn.GetValue<bool>());
        }

        private void SetIsOn(bool newIsOn)
        {
            this.isOn = newIsOn;
        }
    }
}
