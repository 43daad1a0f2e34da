/*
 * Renders one frame from the assigned camera into an offscreen texture and returns it as PNG
 * bytes. The context menu entry also writes those bytes to the persistent data folder. The camera
 * is switched on only for the capture.
 */
using System;
using System.IO;
using UnityEngine;

namespace Belterex.Catalog.Core.LookShot.Views
{
    public class LookShotCapture : MonoBehaviour
    {
        #region Fields

        public Camera Camera;

        public int ResolutionHeight = 1080;

        public int ResolutionWidth = 1920;

        #endregion

        #region Public Methods and Operators

        public byte[] TakeShot()
        {
            this.Camera.enabled = true;

            // The 24 is the depth buffer bit count; width and height come from the public fields,
            // 1920x1080 by default.
            var rt = new RenderTexture(this.ResolutionWidth, this.ResolutionHeight, 24);
            this.Camera.targetTexture = rt;
            this.Camera.Render();
            // ReadPixels reads from the active render texture, so rt must be made active first; the
            // previous one is made active again after the read.
            var previousActive = RenderTexture.active;
            RenderTexture.active = rt;
            var texture = new Texture2D(
                this.Camera.targetTexture.width,
                this.Camera.targetTexture.height,
                TextureFormat.ARGB32,
                false
            );

            texture.ReadPixels(new Rect(0, 0, this.Camera.targetTexture.width, this.Camera.targetTexture.height), 0, 0);
            texture.Apply();
            RenderTexture.active = previousActive;
            var results = texture.EncodeToPNG();
            Destroy(rt);
            Destroy(texture);

            // The camera is left disabled after each shot, whatever its state was before the call.
            this.Camera.enabled = false;
            return results;
        }

        [ContextMenu("Take Shot And Save")]
        public void TakeShotAndSave()
        {
            var results = this.TakeShot();

            // The name holds the resolution and the local time to the second, so two saves within
            // one second write to the same file.
            var filename = $"screen_{this.ResolutionWidth}x{this.ResolutionHeight}_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}.png";
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), results);
        }

        #endregion
    }
}
