/*
 * Strange signal whose only payload is an integer value.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class CreateLookContextSignal : Signal<int>
	{
	}
}
