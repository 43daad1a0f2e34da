/*
 * Strange signal with one payload: the clothing context to add.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class AddClothingSignal : Signal<ClothingContext>
	{
	}
}
