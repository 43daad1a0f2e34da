/*
 * A signal carrying the clothing the user picked in product selection.
 */
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Signals
{
	public class ClothingSelectedSignal : Signal<ClothingContext>
	{
	}
}
