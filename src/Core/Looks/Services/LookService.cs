/*
 * Keeps up to nine looks in a file in the persistent data folder. Init loads it, and each added
 * look or like rewrites the whole file. Storage slots and id numbering come from LooksData. Init
 * should run before any add or like, since a save before loading overwrites the file with an empty
 * store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Services
{
	/// <summary>
	/// Service for creation and storage of looks, which are legacy for puppets, consisting
	/// of a number of clothings. This is not related to the look editing process.
	/// </summary>
	public class LookService
	{
		#region Constants

		private const string LooksFile = "looks.dat";

		#endregion

		#region Fields

		private LooksData lookStorage = new LooksData();

		#endregion

		#region Public Methods and Operators

		public void AddLike(int lookId)
		{
			var look = this.lookStorage.GetLook(lookId);
			Debug.Log($"Like look {look}");
			if (look == null)
			{
				Debug.LogWarningFormat("No look found with id {0}", lookId);
				return;
			}
			look.Likes++;

			this.SaveLooks();
		}

		public int AddLook(List<string> clothings)
		{
			var look = new LookData { Clothings = clothings };
			this.lookStorage.AddLook(look);

			this.SaveLooks();
			return look.Id;
		}

		public LookData GetLook(int lookId)
		{
			return this.lookStorage.GetLook(lookId);
		}

		public IEnumerable<LookData> GetLooks()
		{
			// Skips empty slots, so fewer than nine looks may be returned, in slot order.
			return this.lookStorage.Looks.Where(look => look != null);
		}

		public void Init()
		{
			this.LoadLooks();
		}

		#endregion

		#region Methods

		private void LoadLooks()
		{
			var path = Path.Combine(Application.persistentDataPath, LooksFile);

			if (!File.Exists(path))
			{
				this.lookStorage = new LooksData();
			}
			else
			{
				FileStream file = File.Open(path, FileMode.Open);
				var serializer = new DataContractSerializer(typeof(LooksData));
				try
				{
					// A file that fails to deserialize is replaced by an empty store, so the next
					// save overwrites it.
					this.lookStorage = (LooksData)serializer.ReadObject(file);
				}
				catch (Exception exception)
				{
					Debug.LogErrorFormat("Could not deserialize looks in file '{0}'. Creating new looks file. Exception: {1}", path, exception);
					this.lookStorage = new LooksData();
				}

				file.Close();
			}

			foreach (var look in this.lookStorage.Looks)
			{
				// Stored looks with id 0 get the lowest unused positive id; empty slots are
				// skipped because the null-conditional comparison is false for them.
				if (look?.Id == 0)
				{
					look.Id = this.lookStorage.GetNextLookId();
				}
			}
		}

		private void SaveLooks()
		{
			FileStream file = File.Open(Path.Combine(Application.persistentDataPath, LooksFile), FileMode.Create);
			var serializer = new DataContractSerializer(typeof(LooksData));
			serializer.WriteObject(file, this.lookStorage);
			file.Close();
		}

		#endregion
	}
}
