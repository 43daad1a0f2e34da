/*
 * Signal carrying the callback that receives the generated random LookContext.
 */
using System;
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Core.Shuffling.Signals {
	public class CreateRandomLookSignal : Signal<Action<LookContext>> {
	}
}
