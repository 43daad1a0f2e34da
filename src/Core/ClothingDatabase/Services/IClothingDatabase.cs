using System;
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCategories.Data;
using Belterex.Catalog.Core.Clothings.Data;

namespace Belterex.Catalog.Core.ClothingDatabase.Services {
	/// <summary>
	/// Source of the clothing catalog: the category tree and the clothings, available after Init.
	/// </summary>
	public interface IClothingDatabase {
		IList<Clothing> Clothings { get; }

		ClothingCategoryNode ClothingCategoryTree { get; }

		/// <summary>
		/// Loads the catalog: reports the clothing count when loading starts, each loaded clothing,
		/// then either success or the error.
		/// </summary>
		void Init(Action onInitialized, Action<Exception> onError, Action<int> onInitializationStarted, Action onClothingLoaded);
	}
}
