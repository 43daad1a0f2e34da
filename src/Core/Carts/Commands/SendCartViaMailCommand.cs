/*
 * Turns the cart into an order request mail and sends it in the background. Execute checks for
 * items, a client name and a client mail, and reports the first failing check through
 * Params.OnError. It then fills one item template per known clothing, sums the prices, fills the
 * mail template with the client data, items, total and send time, and starts a coroutine. The
 * coroutine keeps the command retained until MailSenderService finishes, then reports success or a
 * connection error through Params.
 */
using System;
using System.Collections;
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Mails.Services;
using Slash.Unity.StrangeIoC.Coroutines;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class SendCartViaMailCommand : Command {
        
        /// <summary>
        /// These placeholders are matched literally by string.Replace in the templates below. A
        /// placeholder missing from a template is simply left in place.
        /// </summary>
        private const string ItemIdKey = "{itemId}";
        private const string ItemNumberKey = "{itemNumber}";
        private const string ItemNameKey = "{itemName}";
        private const string ItemPriceKey = "{itemPrice}";
        private const string ItemColorKey = "{itemColor}";
        private const string ItemMaterialKey = "{itemMaterial}";
        private const string ClientNameKey = "{clientName}";
        private const string ClientMailKey = "{clientMail}";
        private const string ClientPhoneKey = "{clientPhone}";
        private const string ClientMessageKey = "{clientMessage}";
        private const string MailItemsKey = "{items}";
        private const string MailTotalPriceKey = "{totalPrice}";
        private const string MailSendTimeKey = "{sendTime}";

        /// <summary>
        /// The recipient and subject are fixed and are not taken from the client data.
        /// </summary>
        private const string SendToMailAddress = "orders@shop.example";
        private const string MailSubject = "Catalog Produktanfrage";

        /// <summary>
        /// This template is filled once per cart item. It is a verbatim string, so its line breaks
        /// and indentation appear in the mail.
        /// </summary>
        private const string ItemFormat = @"
Produkt {itemNumber}:
    Artikelnummer: '{itemId}'
    Produktname: {itemName}
    Preis: {itemPrice}€
    Farbe: {itemColor}
    Material: {itemMaterial}";

        private const string MailFormat = @"
Name: {clientName}
Telefon: {clientPhone}
EMail: {clientMail}
Nachricht: {clientMessage}

{items}

Gesamtpreis: {totalPrice}€

Gesendet um {sendTime} von Catalog";

        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public IMailSenderService MailSenderService { get; set; }

        [Inject]
        public SendCartParams Params { get; set; }

        public override void Execute() {
            // The checks run in order and stop at the first failure, so an empty cart reports
            // NoItems even when client data is also missing. Phone and message are not required.
            if(Cart.Items.Count == 0) {
                Debug.LogWarning("No items in cart, won't send mail");
                OnError(CartError.NoItems);
                return;
            }
            var clientData = Cart.ClientData;
            if(string.IsNullOrEmpty(clientData.Name)) {
                OnError(CartError.MissingClientName);
                return;
            }
            if(string.IsNullOrEmpty(clientData.Mail)) {
                OnError(CartError.MissingClientMail);
                return;
            }
            Debug.Log("Sending cart per mail");
            var itemsText = string.Empty;
            var totalPrice = 0f;
            var itemNumber = 1;
            // Items whose identifier has no clothing context are skipped, and they are neither
            // numbered nor priced. Example: items A at 19.90, unknown B and C at 5.00 become items
            // 1 and 2, with a total of 24.90.
            foreach(var item in Cart.Items) {
                var context = ClothingContextService.GetContext(item.Identifier);
                if(context == null) {
                    Debug.LogWarningFormat("Clothing in cart with identifier '{0}' not found", item.Identifier);
                    continue;
                }
                // F2 gives two decimals in the current culture, so the decimal separator follows
                // the device settings.
                var itemText = ItemFormat
                    .Replace(ItemNumberKey, itemNumber.ToString())
                    .Replace(ItemIdKey, context.Identifier)
                    .Replace(ItemNameKey, context.Name)
                    .Replace(ItemPriceKey, context.Price.ToString("F2"))
                    .Replace(ItemColorKey, context.Color.ToString())
                    .Replace(ItemMaterialKey, context.Material);
                totalPrice += context.Price;
                itemsText += itemText + "\r\n";
                itemNumber++;
            }
            // string.Replace with a null value removes the placeholder, so a missing phone or
            // message leaves that field empty.
            var mailContent = MailFormat
                .Replace(ClientNameKey, clientData.Name)
                .Replace(ClientMailKey, clientData.Mail)
                .Replace(ClientPhoneKey, clientData.Phone)
                .Replace(ClientMessageKey, clientData.Message)
                .Replace(MailItemsKey, itemsText)
                .Replace(MailTotalPriceKey, totalPrice.ToString("F2"))
                .Replace(MailSendTimeKey, DateTime.Now.ToLongDateString() + ", " + DateTime.Now.ToLongTimeString());
            // Execute returns right away, and the outcome arrives later through the Params
            // callbacks.
            CoroutineRunner.StartCoroutine(SendMail(mailContent));
        }

        private void OnError(CartError error) {
            Params.OnError?.Invoke(error);
        }

        private IEnumerator SendMail(string mailContent) {
            // Retain keeps StrangeIoC from releasing the command when Execute returns. The Release
            // after the send lets it be cleaned up.
            Retain();
            var sendMailSuccessful = true;
            // Any exception from sending is reported as MissingInternetConnection, whatever its
            // cause.
            yield return MailSenderService.SendMail(SendToMailAddress, MailSubject, mailContent, exception => {
                sendMailSuccessful = false;
                OnError(CartError.MissingInternetConnection);
            });
            // Success is reported only when the error callback never ran.
            if(sendMailSuccessful) {
                Params.OnSuccess?.Invoke();
            }
            Release();
        }
    }
}
