/*
 * Strange signal taking one parameter object that bundles the look and a callback action into a
 * single argument.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;
using System;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LoadLookParams
	{
		#region Public Fields

		public LookContext Look;

		public Action Callback;

		#endregion
	}

	public class LoadLookSignal : Signal<LoadLookParams>
	{
	}
}
