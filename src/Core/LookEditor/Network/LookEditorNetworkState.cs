/*
 * Networked holder of clothing identifiers. From Start on, every SyncList operation raises
 * ClothingsChanged with the whole current list, ignoring which operation or index changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace Belterex.Catalog.Core.LookEditor.Network
{
	public sealed class LookEditorNetworkState : NetworkBehaviour
	{
		public SyncListString Clothings = new SyncListString();

		public event Action<IEnumerable<string>> ClothingsChanged;

		private void OnClothingsChanged(SyncList<string>.Operation op, int itemIndex)
		{
			OnClothingsChanged(this.Clothings);
		}

		private void OnClothingsChanged(IEnumerable<string> clothingIds)
		{
			// Copying the delegate first keeps the null check and the call on the same handler.
			Action<IEnumerable<string>> handler = this.ClothingsChanged;
			if (handler != null)
			{
				handler(clothingIds);
			}
		}

		private void Start()
		{
			this.Clothings.Callback = OnClothingsChanged;
		}
	}
}
