/*
 * Draws a look once into a texture after the mediator has finished preparing its layers.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookRenderer.Views
{
	public class LookRendererView : DataContextView<LookRendererContext>
	{
		public Camera Camera;

		public void RenderLook(LookContext look, RenderTexture targetTexture)
		{
			this.Context.Look = look;
			this.Context.TargetTexture = targetTexture;

			// Without a camera, only the context is updated.
			if (this.Camera != null)
			{
				this.Camera.Render();
			}
		}
	}
}
