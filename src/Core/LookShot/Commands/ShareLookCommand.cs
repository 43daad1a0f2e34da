using strange.extensions.command.impl;
using Belterex.Catalog.Core.Sharing.Commands;

namespace Belterex.Catalog.Core.LookShot.Commands
{
    /// <summary>
    /// Hands the PNG of a look shot on to native sharing, with the texts of the editing look's
    /// share.
    /// </summary>
    public class ShareLookCommand : Command
    {
        #region Public Properties

        [Inject]
        public byte[] ImageData { get; set; }

        [Inject]
        public ShareEditingLookCommand.ShareEditingLookSettings Settings { get; set; }

        [Inject]
        public ShareNativeSignal ShareNativeSignal { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void Execute()
        {
            this.ShareNativeSignal.Dispatch(new ShareNativeParams
            {
                ImageData = this.ImageData,
                Title = this.Settings.ShareTitle,
                Subject = this.Settings.ShareSubject,
                Text = this.Settings.ShareText
            });
        }

        #endregion
    }
}
