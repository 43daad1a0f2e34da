/*
 * Wraps one FilterCheck; the constructor rejects null, so Check is set from then on.
 */
using System;
using Belterex.Catalog.Core.Filters.Checks;

namespace Belterex.Catalog.Core.Filters.Models
{
	public class FilterModel
	{
		public FilterModel(FilterCheck check)
		{
			if (check == null)
			{
				throw new ArgumentNullException("check");
			}
			this.Check = check;
		}

		public FilterCheck Check { get; private set; }
	}
}
