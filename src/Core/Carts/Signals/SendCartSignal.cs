using System;
using Belterex.Catalog.Core.Carts.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    /// <summary>
    /// Signal to send the cart.
    /// </summary>
    public class SendCartSignal : Signal<SendCartParams> { }

    /// <summary>
    /// Parameters for <see cref="SendCartSignal"/>.
    /// </summary>
    public class SendCartParams
    {
        /// <summary>
        /// The callback to call when errors occured while sending the cart.
        /// </summary>
        public Action<CartError> OnError;

        /// <summary>
        /// The callback to call when sending the cart was successful.
        /// </summary>
        public Action OnSuccess;
    }
}
