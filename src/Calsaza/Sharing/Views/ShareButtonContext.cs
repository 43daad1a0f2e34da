/*
 * Holds the bindable state of a share button: whether it is visible and which look it refers to.
 * DoShareLook raises ShareLook without arguments, so anything that needs the look must read Look
 * itself. With no subscriber, the call does nothing.
 */
namespace Belterex.Catalog.Calsaza.Sharing.Views
{
    using System;
    using Slash.Unity.DataBind.Core.Data;
    using Belterex.Catalog.Core.Looks;
    using Context = Slash.Unity.DataBind.Core.Data.Context;

    public class ShareButtonContext : Context
    {
        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        private readonly Property<LookContext> lookProperty = new Property<LookContext>();

        public event Action ShareLook;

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

        public LookContext Look
        {
            get
            {
                return this.lookProperty.Value;
            }

            set
            {
                this.lookProperty.Value = value;
            }
        }

        public void DoShareLook()
        {
            this.OnShareLook();
        }

        private void OnShareLook()
        {
            var handler = this.ShareLook;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
