/*
 * Unit checks for the price, color and material filter checks, each run against a ClothingContext
 * built by one helper. The price case probes both sides of each bound. The color and material case
 * shows that a non-empty list admits only listed values, and that a reset or an empty list admits
 * everything.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Filters.Checks;
using Belterex.Catalog.Data;
using Xunit;
using Color = UnityEngine.Color;

namespace Belterex.Catalog.Tests.Core {
	public class FilterTests {
		private static ClothingContext Clothing(float price = 0, string material = null, Color color = default) {
			return new ClothingContext(new ClothingMetaData { Price = price, Material = material }) {
				Config = new Clothing { Color = color, Anchors = new ClothingAnchors() }
			};
		}

		/// <summary>
		/// 9.99 and 20.01 fall just outside 10..20, while 10 and 20 themselves pass.
		/// </summary>
		[Theory]
		[InlineData(9.99f, false)]
		[InlineData(10f, true)]
		[InlineData(20f, true)]
		[InlineData(20.01f, false)]
		public void PriceBoundsAreInclusive(float price, bool expected) {
			var check = new PriceFilterCheck { MinPrice = 10, MaxPrice = 20 };

			Assert.Equal(expected, check.IsValid(Clothing(price)));
		}

		[Fact]
		public void ColorAndMaterialPassListedValuesOnlyAndEverythingWhenNoneSelected() {
			var wool = Clothing(material: "Wool", color: Color.red);
			var silk = Clothing(material: "Silk", color: Color.white);
			var colors = new ColorFilterCheck { Colors = new List<Color> { Color.red } };
			var materials = new MaterialFilterCheck { Materials = new List<string> { "Silk", "Linen" } };

			Assert.True(colors.IsValid(wool));
			Assert.False(colors.IsValid(silk));
			Assert.False(materials.IsValid(wool));
			Assert.True(materials.IsValid(silk));

			// Reset and an empty list both bring the filter back to passing every garment, so silk
			// now passes colors and wool passes materials.
			colors.Reset();
			materials.Materials = new List<string>();
			Assert.True(colors.IsValid(silk));
			Assert.True(materials.IsValid(wool));
		}
	}
}
