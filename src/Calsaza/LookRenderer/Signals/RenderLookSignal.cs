/*
 * A request to draw a look into a given render texture, handled by LookRendererMediator.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Calsaza.LookRenderer.Signals
{
	public class RenderLookSignal : Signal<RenderLookParams> { }

	public class RenderLookParams
	{
		public LookContext Look;

		public RenderTexture TargetTexture;
	}
}
