/*
 * The component's inspector context-menu item raises CreateLookThumbnail, which the debug mediator
 * turns into a thumbnail request. Nothing happens when there is no subscriber.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.Thumbnails.Diagnostics {
    public class LookThumbnailDebugView : View {
        public event Action CreateLookThumbnail;

        [ContextMenu("Create Look Thumbnail")]
        public void DoCreateLookThumbnail() {
            this.OnCreateLookThumbnail();
        }

        protected virtual void OnCreateLookThumbnail() {
            this.CreateLookThumbnail?.Invoke();
        }
    }
}
