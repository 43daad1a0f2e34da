/*
 * Inserts a layer for a clothing item into a look's layer list, which is kept ordered from the
 * highest clothing layer index to the lowest.
 */
using System.Linq;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Core.Looks.Signals;
using strange.extensions.command.impl;
using Belterex.Catalog.Core.Looks.Utils;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Looks.Commands {
	public class AddLookLayerCommand : Command {
		[Inject]
		public ClothingContext Clothing { get; set; }

		[Inject]
		public LookContext Look { get; set; }

		[Inject]
		public LookLayerAddedSignal LookLayerAddedSignal { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

		public override void Execute() {
			var layerIndex = this.Clothing.GetClothingLayer(this.TuckModel.IsTuckEnabled);
			// Counts the leading layers with a greater index. For example, with indexes 5, 3 and 1
			// and a new 3, only 5 is greater, so the new layer goes in at 1, ahead of the existing
			// 3.
			var insertIndex = this.Look.Layers.TakeWhile(layer => layer.Clothing.GetClothingLayer(this.TuckModel.IsTuckEnabled) > layerIndex).Count();
			var lookLayer = new LookLayerContext(this.Clothing, layerIndex);
			// Set parent and child layers.
			if (insertIndex > 0) {
				lookLayer.ParentLayer = this.Look.Layers[insertIndex - 1];
			}
			if (insertIndex < this.Look.Layers.Count) {
				this.Look.Layers[insertIndex].ParentLayer = lookLayer;
			}

			this.Look.Layers.Insert(insertIndex, lookLayer);
			this.LookLayerAddedSignal.Dispatch(this.Look, lookLayer, insertIndex);
		}
	}
}
