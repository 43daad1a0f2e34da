/*
 * Serializable record of one stored look: a list of clothing strings, an id assigned by LooksData,
 * and a like count that LookService raises.
 */
using System;
using System.Collections.Generic;
using Slash.Collections.Utils;

namespace Belterex.Catalog.Core.Looks
{
	[Serializable]
	public class LookData
	{
		#region Fields

		public List<string> Clothings;

		public int Id;

		public int Likes;

		#endregion

		#region Methods

		public override string ToString()
		{
			return string.Format("Clothings: {0}, Id: {1}, Likes: {2}", CollectionUtils.ToString(this.Clothings), this.Id, this.Likes);
		}

		#endregion
	}
}
