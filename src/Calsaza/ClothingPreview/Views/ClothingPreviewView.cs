/*
 * A preview view that carries a ClothingPreviewContext; the module maps it to
 * ClothingPreviewMediator.
 */
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using UnityEngine.UI;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Views
{
	public class ClothingPreviewView : DataContextView<ClothingPreviewContext>
	{
	}
}
