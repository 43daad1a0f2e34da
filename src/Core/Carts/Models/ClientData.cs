/*
 * Plain holder for the client's mail, message, name and phone. Each value starts null.
 */
using System;
using UnityEngine;

namespace Belterex.Catalog.Core.Carts.Models {
    [Serializable]
    public class ClientData {
        public string Mail { get; set; }
        public string Message { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
