/*
 * Data Bind setter that writes a bound Vector2, such as a price tag's Position, into an
 * AvoidOverlappingRectangle's PreferredPosition.
 */
using Slash.Unity.Common.UI.Layouting;
using Slash.Unity.DataBind.Foundation.Setters;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Views
{
	public class AvoidOverlappingRectanglePreferredPositionSetter :
		ComponentSingleSetter<AvoidOverlappingRectangle, Vector2>
	{
		protected override void UpdateTargetValue(AvoidOverlappingRectangle target, Vector2 value)
		{
			target.PreferredPosition = value;
		}
	}
}
