/*
 * Signal that carries the ClothingContext to highlight in the look editor.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.LookEditor.Signals
{
	public class HighlightClothingSignal : Signal<ClothingContext>
	{
	}
}
