/*
 * Strange signal carrying one look context as its payload.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class EditingLookChangedSignal : Signal<LookContext>
	{
	}
}
