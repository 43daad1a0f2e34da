/*
 * Registers the cart feature with the StrangeIoC container. The first MapBindings overload fills
 * the injection binder with a shared mail sender, one Cart model and the cart signals. The second
 * overload maps six request signals to the commands they start. Every signal binding and the Cart
 * binding is a singleton marked CrossContext, so each context that injects one of them gets the
 * same instance. For example, dispatching SendCartSignal runs SendCartViaMailCommand.
 */
using System;
using Belterex.Catalog.Core.Carts.Commands;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Mails.Services;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace Belterex.Catalog.Core.Carts.Configs {
    /// <summary>
    /// Module to install cart registrations.
    /// </summary>
    public class CartModule : StrangeModule {

        #region Methods

        /// <inheritdoc />
        public override void MapBindings(IInjectionBinder injectionBinder) {
            // The mail sender is bound to one prebuilt instance, so every injection receives the
            // same WebMailSenderService with these settings (CALSAZA_MAILER_URL/_TOKEN, else these).
            injectionBinder.Bind<IMailSenderService>()
                .ToValue(new WebMailSenderService(new WebMailSenderService.Settings {
                    WebMailerUrl = Environment.GetEnvironmentVariable("CALSAZA_MAILER_URL") ?? "https://mailer.example/mailer.php",
                    WebMailerToken = Environment.GetEnvironmentVariable("CALSAZA_MAILER_TOKEN") ?? "YOUR_WEB_MAILER_TOKEN",
                }))
                .ToSingleton();
            // Because this is a cross-context singleton, all injection sites share one Cart, with
            // one Items list and one ClientData for the whole app.
            injectionBinder.Bind<Cart>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddClothingToCartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddLookToCartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddEditingLookToCartSignal>().ToSingleton().CrossContext();
            // CartItemAddedSignal and CartItemRemovedSignal get no command in the command overload
            // below. They are only bound for injection.
            injectionBinder.Bind<CartItemAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoveItemFromCartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CartItemRemovedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClearCartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCartSignal>().ToSingleton().CrossContext();
        }

        /// <inheritdoc />
        public override void MapBindings(ICommandBinder commandBinder) {
            // Each line makes a dispatch of the signal create and run the named command. The
            // signal's payload, such as a ClothingContext, LookContext, CartItem or nothing, is
            // what that dispatch carries.
            commandBinder.Bind<AddClothingToCartSignal>().To<AddClothingToCartCommand>();
            commandBinder.Bind<AddLookToCartSignal>().To<AddLookToCartCommand>();
            commandBinder.Bind<AddEditingLookToCartSignal>().To<AddEditingLookToCartCommand>();
            commandBinder.Bind<RemoveItemFromCartSignal>().To<RemoveItemFromCartCommand>();
            commandBinder.Bind<ClearCartSignal>().To<ClearCartCommand>();
            // SendCartSignal carries SendCartParams, so whoever dispatches it supplies the error
            // and success callbacks for the mail send.
            commandBinder.Bind<SendCartSignal>().To<SendCartViaMailCommand>();
        }

        #endregion

    }
}
