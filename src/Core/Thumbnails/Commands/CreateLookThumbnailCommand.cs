/*
 * Captures the bound render texture into a thumbnail for the injected look, keyed by its clothing
 * identifiers. It first registers the still-empty texture as a placeholder. Over the following
 * frames it reads the pixels into that same texture and registers it as the final thumbnail. The
 * command retains itself so it survives until the coroutine releases it.
 */
using System.Collections;
using System.Linq;
using Slash.Unity.StrangeIoC.Coroutines;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Thumbnails.Services;

namespace Belterex.Catalog.Core.Thumbnails.Commands {
    public class CreateLookThumbnailCommand : Command {
        [Inject] public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject] public LookContext Look { get; set; }

        [Inject]
        public LookThumbnailService LookThumbnailService { get; set; }

        [Inject] public RenderTexture RenderTexture { get; set; }

        public override void Execute() {
            this.Retain();
            this.CoroutineRunner.StartCoroutine(this.DoExecute());
        }

        IEnumerator DoExecute() {
            // create placeholder image
            var clothingIdentifiers = this.Look.Clothings.Select(clothing => clothing.Identifier).ToList();
            Texture2D thumbnail = new Texture2D(this.RenderTexture.width, this.RenderTexture.height);
            this.LookThumbnailService.SetThumbnailPlaceholder(clothingIdentifiers, thumbnail);
            // Each yield waits one frame, which spreads the work across frames.
            yield return 0;

            // read pixels
            RenderTexture.active = this.RenderTexture;
            thumbnail.ReadPixels(new Rect(0, 0, this.RenderTexture.width, this.RenderTexture.height), 0, 0);
            yield return 0;
            thumbnail.Apply();
            yield return 0;

            this.LookThumbnailService.SetThumbnail(clothingIdentifiers, thumbnail);

            this.Release();
        }
    }
}
