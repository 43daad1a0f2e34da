/*
 * Runs the program end to end for the shopping cart. FillCart dresses two garments, then adds the
 * shirt from its details and the whole look, so the cart holds three items. One test checks the
 * rows, their total and the removal of a row. The other sends an order inquiry through a local
 * mail server and checks the mailed text, the cleared cart and the error shown once the server is
 * gone.
 */
using System.IO;
using System.Linq;
using Belterex.Catalog.Calsaza.ClothingDetails.Views;
using Belterex.Catalog.Calsaza.LayerStack.Views;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.ShoppingCart.Views;
using Belterex.Catalog.Calsaza.WaitOverlay.Views;
using Belterex.Catalog.Core.Carts.Models;
using UnityEngine;
using Xunit;
using static Belterex.Catalog.Tests.Flow.DressingTests;

namespace Belterex.Catalog.Tests.Flow {
	public class CartTests {
		/// <summary>Dresses shirt and jacket, adds the shirt from its details and the look from the navigation bar.</summary>
		private static ShoppingCartButtonContext FillCart(ProgramRun run) {
			DesignerTests.OpenDesigner(run);
			Dress(run, "shirt-white", "jacket-denim");
			Context<LayerStackContext>().LayerButtons[1].DoSelect();
			Context<ClothingDetailsContext>().DoAddToCart();
			Context<NavigationBarContext>().DoAddToCart();
			return Context<ShoppingCartButtonContext>();
		}

		[Fact]
		public void GarmentAndLookGoIntoTheCartAndARowIsRemoved() {
			using (var run = new ProgramRun()) {
				ShoppingCartButtonContext button = FillCart(run);
				Assert.Equal(3, button.ItemCount);

				button.DoOpenShoppingCart();
				var cart = Context<ShoppingCartContext>();
				Assert.True(cart.IsVisible);
				var rows = cart.Items.Cast<ShoppingCartClothingItemContext>().ToList();
				Assert.Equal(new[] { "shirt-white", "shirt-white", "jacket-denim" }, rows.Select(row => row.Clothing.Identifier));
				run.RunUntil(() => rows.All(row => row.Thumbnail != null));
				// The shirt counts twice, once alone and once as part of the look, so removing its
				// first row takes 39.9 off the total.
				Assert.Equal(39.9f + 89f + 39.9f, cart.TotalPrice, 3);

				rows[0].DoRemove();
				Assert.Equal(new[] { "shirt-white", "jacket-denim" }, cart.Items.Cast<ShoppingCartClothingItemContext>().Select(row => row.Clothing.Identifier));
				Assert.Equal(89f + 39.9f, cart.TotalPrice, 3);
				Assert.Equal(2, button.ItemCount);
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void OrderInquiryIsMailedAndClearsTheCart() {
			using (var run = new ProgramRun()) {
				run.StartMailServer();
				ShoppingCartButtonContext button = FillCart(run);
				button.DoOpenShoppingCart();
				var view = Object.FindObjectOfType<ShoppingCartView>();
				view.OrderSentMessage = "order sent";
				var cart = view.Context;
				// Dropping the single shirt leaves the look's two garments for the mail.
				cart.Items[0].DoRemove();

				cart.DoSend();
				// Sending without a name fails before anything goes out, and the popup shows the
				// error's name. Closing the popup sets Popup to null.
				Assert.Equal(CartError.MissingClientName.ToString(), cart.Popup.Message);
				cart.Popup.DoClose();
				Assert.Null(cart.Popup);

				cart.OrderForm.ClientData.Name = "Ada Lovelace";
				cart.OrderForm.ClientData.Mail = "ada@example.org";
				cart.DoSend();
				var overlay = Context<WaitOverlayContext>();
				Assert.True(overlay.IsVisible);
				// The wait overlay stays up while the mail is sent and is hidden by the time the
				// result popup appears.
				run.RunUntil(() => cart.Popup != null);
				Assert.False(overlay.IsVisible);
				Assert.Equal("order sent", cart.Popup.Message);
				string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(run.OutboxPath)));
				Assert.Contains("Ada Lovelace", mail);
				Assert.Contains("ada@example.org", mail);
				Assert.Contains("'jacket-denim'", mail);
				Assert.Contains("'shirt-white'", mail);
				// Products are numbered in the mail, so two items give a Produkt 2 line and no
				// third.
				Assert.Contains("Produkt 2:", mail);
				Assert.DoesNotContain("Produkt 3:", mail);

				cart.Popup.DoClose();
				// Closing the success popup hides the cart and empties it.
				Assert.False(cart.IsVisible);
				Assert.Empty(cart.Items);
				Assert.Equal(0, button.ItemCount);

				Context<NavigationBarContext>().DoAddToCart();
				// With the server disposed, the send fails with MissingInternetConnection and the
				// outbox still holds only the first mail.
				run.MailServer.Dispose();
				cart.DoSend();
				run.RunUntil(() => cart.Popup != null);
				Assert.Equal(CartError.MissingInternetConnection.ToString(), cart.Popup.Message);
				Assert.Single(Directory.GetFiles(run.OutboxPath));
				Assert.Empty(run.Errors);
			}
		}
	}
}
