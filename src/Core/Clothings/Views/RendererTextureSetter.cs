/*
 * Sets a bound texture on a bound renderer whenever either binding changes. It writes through a
 * material property block instead of touching the material.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace Belterex.Catalog.Core.Clothings.Views
{
    public class RendererTextureSetter : DataBindingOperator
    {
        public DataBinding Renderer;

        public DataBinding Texture;

        public string TextureName = "_MainTex";

        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.Renderer);
            this.RemoveBinding(this.Texture);
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.Renderer);
            this.AddBinding(this.Texture);
        }

        protected override void OnBindingValuesChanged()
        {
            var renderer = this.Renderer.GetValue<Renderer>();

            if (renderer == null)
            {
                return;
            }

            var texture = this.Texture.GetValue<Texture>();

            // The existing block is read first so other properties survive. A null texture leaves
            // whatever texture the block already had under TextureName.
            var block = new MaterialPropertyBlock();
            renderer.GetPropertyBlock(block);

            if (texture != null)
            {
                block.SetTexture(this.TextureName, texture);
            }

            renderer.SetPropertyBlock(block);
        }
    }
}
