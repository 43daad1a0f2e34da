/*
 * A signal carrying the shown clothings and a flag that is true when the change is a filter
 * update.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Signals
{
	public class ClothingsChangedSignal : Signal<IEnumerable<ClothingContext>, bool>
	{
	}
}
