using System;
using System.IO;
using strange.extensions.command.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.Sharing.Commands {
    /// <summary>
    /// Writes the image to a file and opens the native share sheet for it.
    /// </summary>
    public class ShareNativeCommand : Command {
        [Inject] public ShareNativeParams Params { get; set; }

        public override void Execute() {
            DateTime dateTime = DateTime.Now;
            // Names have one-second resolution, so two shares in the same second write to the same
            // file.
            string imageFileName = string.Format("tmp_{0:yyyy-MM-dd_HH-mm-ss}.png", dateTime);
            string imageFilePath = Path.Combine(Application.persistentDataPath, imageFileName);
            // The share sheet reads the file after Share returns, so the files of earlier shares are
            // deleted here instead, leaving only the newest in persistent storage.
            foreach (string oldImageFilePath in Directory.GetFiles(Application.persistentDataPath, "tmp_*.png")) {
                File.Delete(oldImageFilePath);
            }
            File.WriteAllBytes(imageFilePath, this.Params.ImageData);
            NativeShare nativeShare = new NativeShare();
            nativeShare.AddFile(imageFilePath);
            nativeShare.SetTitle(this.Params.Title);
            nativeShare.SetSubject(this.Params.Subject);
            nativeShare.SetText(this.Params.Text);
            nativeShare.Share();
        }
    }
}
