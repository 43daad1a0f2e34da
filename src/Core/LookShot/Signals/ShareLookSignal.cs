/*
 * Strange signal whose single payload is a byte array, such as a PNG shot.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.LookShot.Signals
{
    public class ShareLookSignal : Signal<byte[]>
    {
    }
}
