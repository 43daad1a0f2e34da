/*
 * Captures the look render texture into a CPU-side texture and blends each configured watermark
 * onto it. It then encodes the result as PNG and dispatches ShareNativeSignal with the image and
 * the configured title, subject and text. Watermarks are drawn in place and in list order, so
 * later ones cover earlier ones.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Sharing.Facebook;
using Belterex.Catalog.Core.Sharing.Models;

namespace Belterex.Catalog.Core.Sharing.Commands {
    public class ShareEditingLookCommand : Command {
        /// <summary>
        /// SharingModule fills this from its own settings and injects it into the command.
        /// </summary>
        [Serializable]
        public class ShareEditingLookSettings {
            public string ShareText;
            public List<Watermark> Watermarks;
            public string ShareSubject = "Catalog Look";
            public string ShareTitle = "Share Your Look";
        }

        [Inject] public RenderTexture EditingLookRenderTexture { get; set; }

        [Inject] public ShareEditingLookSettings Settings { get; set; }

        [Inject] public ShareNativeSignal ShareNativeSignal { get; set; }

        [Inject] public ShareOnFacebookSignal ShareOnFacebookSignal { get; set; }

        public override void Execute() {
            RenderTexture lookRenderTexture = this.EditingLookRenderTexture;
            int width = lookRenderTexture.width;
            int height = lookRenderTexture.height;

            // ReadPixels copies from whichever render texture is active, so the look texture is
            // made active first and cleared afterwards. The RGB24 target has no alpha channel and
            // no mipmaps.
            RenderTexture.active = lookRenderTexture;
            Texture2D shareTexture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
            shareTexture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0);   
            shareTexture2D.Apply();
            RenderTexture.active = null;

            // watermarks
            if (this.Settings.Watermarks != null) {
                foreach (Watermark watermark in this.Settings.Watermarks) {
                    // Position is truncated to whole pixels and used as the watermark's centre.
                    AddWatermark(shareTexture2D, watermark.Texture, (int)watermark.Position.x, (int)watermark.Position.y);
                }
            }

            // share
            {
                byte[] shareImageData = shareTexture2D.EncodeToPNG();
                // Only the PNG bytes are needed from here on, so the texture is destroyed before
                // the dispatch.
                UnityEngine.Object.Destroy(shareTexture2D);
                this.ShareNativeSignal.Dispatch(new ShareNativeParams {
                    ImageData = shareImageData,
                    Title = this.Settings.ShareTitle,
                    Subject = this.Settings.ShareSubject,
                    Text = this.Settings.ShareText
                });
            }
        }

        /// <summary>
        /// Alpha-blends the watermark onto target, centred on the given pixel. Example: a 64x32
        /// watermark at (100, 50) covers x 68 to 131 and y 34 to 65. Pixels outside target are
        /// skipped, so a watermark near an edge is clipped. Each pixel becomes Lerp(target,
        /// watermark, watermark alpha): alpha 1 replaces the pixel and alpha 0 leaves it unchanged.
        /// </summary>
        static void AddWatermark(Texture2D target, Texture2D watermark, int watermarkPositionX, int watermarkPositionY) {
            int texturePositionX = watermarkPositionX - watermark.width / 2;
            int texturePositionY = watermarkPositionY - watermark.height / 2;
            int textureEndPositionX = texturePositionX + watermark.width;
            int textureEndPositionY = texturePositionY + watermark.height;
            for (int x = texturePositionX; x < textureEndPositionX; x++) {
                for (int y = texturePositionY; y < textureEndPositionY; y++) {
                    if (x < 0 || x >= target.width || y < 0 || y >= target.height) {
                        continue;
                    }
                    Color color = target.GetPixel(x, y);
                    Color watermarkColor = watermark.GetPixel(x - texturePositionX, y - texturePositionY);
                    Color watermarkedColor = Color.Lerp(color, watermarkColor, watermarkColor.a / 1f);
                    target.SetPixel(x, y, watermarkedColor);
                }
            }
            // Uploads the changed pixels once, after the loops.
            target.Apply();
        }
    }
}
