using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Models;

namespace Belterex.Catalog.Core.Clothings.Services {
	/// <summary>
	/// Loads and caches what is needed to show a clothing: its visualization, asset bundle,
	/// thumbnail and gallery images. Coroutine methods report through exactly one callback.
	/// </summary>
	public interface IClothingVisualizationService {
		void LoadClothingVisualization(Clothing clothing, Action<ClothingVisualization> onLoad, Action<Exception> onError);

		IEnumerable<ClothingVisualization> GetLoadedClothingVisualizations();

		IEnumerator LoadAssetBundle(Clothing clothing, Action<AssetBundle> onLoad, Action<Exception> onError);

		IEnumerator LoadClothingThumbnail(Clothing clothing, Action<ClothingThumbnailData> onLoad, Action<Exception> onError);

		IEnumerator LoadGalleryImage(Clothing clothing, string galleryImageTextureName, Action<Texture> onLoad, Action<Exception> onError);

		/// <summary>
		/// Gives back one reference to the clothing's asset bundle.
		/// </summary>
		void UnloadAssetBundle(Clothing clothing);
	}
}
