/*
 * Two unit checks on core commands. The first covers the order in which the cart mail command
 * validates. The second covers the share command, which puts watermarks onto the rendered look and
 * hands PNG bytes to a native share signal.
 */
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.Carts.Commands;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Sharing.Commands;
using Belterex.Catalog.Core.Sharing.Models;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class InquiryAndWatermarkTests {
		[Fact]
		public void InquiryReportsOnlyTheFirstMissingPiece() {
			var cart = new Cart();
			var errors = new List<CartError>();
			var command = new SendCartViaMailCommand { Cart = cart, Params = new SendCartParams { OnError = errors.Add } };
			command.Execute();
			cart.Items.Add(new CartItem { Identifier = "shirt-white" });
			command.Execute();
			cart.ClientData.Mail = "ada@example.org";
			command.Execute();
			cart.ClientData.Name = "Ada";
			cart.ClientData.Mail = "";
			command.Execute();
			// Each Execute reports only the first missing piece, in the order items, name, mail.
			// The second and third runs both lack a name, and the last has a name but an empty
			// mail.
			Assert.Equal(new[] { CartError.NoItems, CartError.MissingClientName, CartError.MissingClientName, CartError.MissingClientMail }, errors);
		}

		[Fact]
		public void WatermarkAtTheCornerBlendsOnlyItsVisiblePart() {
			var watermark = new Texture2D(4, 4);
			watermark.SetPixels(Enumerable.Repeat(new Color(1, 0, 0, 0.5f), 16).ToArray());
			watermark.SetPixel(2, 2, Color.green);
			var signal = new ShareNativeSignal();
			byte[] png = null;
			signal.AddListener(share => png = share.ImageData);
			new ShareEditingLookCommand {
				EditingLookRenderTexture = new RenderTexture(8, 8, 24),
				Settings = new ShareEditingLookCommand.ShareEditingLookSettings {
					Watermarks = new List<Watermark> { new Watermark { Texture = watermark, Position = Vector2.zero } }
				},
				ShareNativeSignal = signal
			}.Execute();

			// The assertions expect the 4x4 watermark to be centered on its position. At the
			// origin, only its columns and rows 2 and 3 land on picture pixels 0 and 1. The green
			// pixel at (2,2) covers (0,0), the half-transparent red over black gives r near 0.5
			// with full alpha, and pixels from index 2 on stay black.
			var picture = new Texture2D(1, 1);
			Assert.True(picture.LoadImage(png));
			Assert.Equal(Color.green, picture.GetPixel(0, 0));
			Color half = picture.GetPixel(1, 0);
			Assert.InRange(half.r, 0.49f, 0.51f);
			Assert.Equal(new Color(half.r, 0, 0, 1), half);
			Assert.Equal(half, picture.GetPixel(1, 1));
			Assert.Equal(Color.black, picture.GetPixel(2, 0));
			Assert.Equal(Color.black, picture.GetPixel(0, 2));
		}
	}
}
