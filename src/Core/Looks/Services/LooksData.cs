/*
 * Fixed ring of nine look slots: AddLook fills the next slot in turn, wraps round to slot 0 and
 * overwrites what is there.
 */
using System;
using System.Linq;

namespace Belterex.Catalog.Core.Looks.Services
{
	[Serializable]
	public class LooksData
	{
		private int nextLookSlot;

		public const int MaxLookCount = 9;

		public readonly LookData[] Looks = new LookData[MaxLookCount];

		public void AddLook(LookData look)
		{
			look.Id = this.GetNextLookId();
			this.Looks[this.nextLookSlot] = look;
			this.nextLookSlot = (this.nextLookSlot + 1) % MaxLookCount;
		}

		public LookData GetLook(int lookId)
		{
			return this.Looks.FirstOrDefault(look => look != null && look.Id == lookId);
		}

		public int GetNextLookId()
		{
			// Returns the smallest positive id not in use, e.g. 3 when ids 1, 2 and 4 exist.
			int lookId = 1;
			while (this.Looks.Any(look => look != null && look.Id == lookId))
			{
				lookId++;
			}

			return lookId;
		}
	}
}
