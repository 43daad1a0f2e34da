/*
 * Bindable look and target texture for the offscreen renderer; LookRendererView writes both just
 * before rendering, and bindings read them from here.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Looks;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookRenderer.Views
{
	public class LookRendererContext : Context
	{
		private readonly Property<LookContext> lookProperty = new Property<LookContext>();

		private readonly Property<RenderTexture> targetTextureProperty = new Property<RenderTexture>();

		public LookContext Look
		{
			get { return this.lookProperty.Value; }
			set { this.lookProperty.Value = value; }
		}

		public RenderTexture TargetTexture
		{
			get { return this.targetTextureProperty.Value; }
			set { this.targetTextureProperty.Value = value; }
		}
	}
}
