/*
 * Data Bind setter that points a Camera's targetTexture at a bound RenderTexture, such as
 * LookRendererContext.TargetTexture.
 */
using Slash.Unity.DataBind.Foundation.Setters;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookRenderer.Views
{
	public class CameraTargetTextureSetter : ComponentSingleSetter<Camera, RenderTexture>
	{
		#region Methods

		protected override void UpdateTargetValue(Camera target, RenderTexture value)
		{
			target.targetTexture = value;
		}

		#endregion
	}
}
