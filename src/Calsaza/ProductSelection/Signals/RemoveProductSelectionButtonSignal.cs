/*
 * Carries a predicate over product button contexts instead of a single button reference.
 */
using System;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class RemoveProductSelectionButtonSignal : Signal<Func<ProductSelectionButtonContext, bool>> {

	}
}
