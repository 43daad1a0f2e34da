/*
 * A signal carrying the clothings to open; the module routes it to OpenClothingSelectionCommand.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Signals
{
	public class OpenClothingSelectionSignal : Signal<IEnumerable<ClothingContext>>
	{
	}
}
