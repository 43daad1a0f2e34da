/*
 * Strange signal with an integer payload, comparable to SelectionIndex.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class SelectClothingSignal : Signal<int>
	{
	}
}
