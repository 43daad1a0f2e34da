/*
 * Strange signal carrying the clothing context to take out.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class RemoveClothingSignal : Signal<ClothingContext>
	{
	}
}
