/*
 * Networked holder of the selected category identifier, built on UNET's NetworkBehaviour with
 * hand-written sync code. Writes go through NetworkSelectedCategory, which stores the value and
 * marks dirty bit 1 so the server sends it. Other clients receive it in OnDeserialize, which
 * raises SelectedCategoryChanged for delta updates. On a host, the setter raises the event itself
 * for the local client.
 */
using System;
using UnityEngine.Networking;

namespace Belterex.Catalog.Core.ClothingCategories.Network {
    /// <summary>
    /// Network state for <see cref="ClothingCategorySelectionNetworkView"/>.
    /// </summary>
    public sealed class ClothingCategorySelectionNetworkState : NetworkBehaviour {

        #region Events

        /// <summary>
        /// Called when the value of <see cref="SelectedCategory"/> changed.
        /// </summary>
        public event Action<string> SelectedCategoryChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the selected category.
        /// </summary>
        public string NetworkSelectedCategory {
            get { return this.SelectedCategory; }
            set {
                // localClientActive is true when this process is also a client, so the host's own
                // client learns of the change through the event. The guard stops a handler that
                // sets NetworkSelectedCategory again from re-entering the hook.
                if (NetworkServer.localClientActive && !this.syncVarHookGuard) {
                    this.syncVarHookGuard = true;
                    this.OnSelectedCategoryChanged(value);
                    this.syncVarHookGuard = false;
                }
                // SetSyncVar writes the value into SelectedCategory and sets dirty bit 1u when the
                // value differs.
                this.SetSyncVar(value, ref this.SelectedCategory, 1u);
            }
        }

        #endregion

        #region Methods

        private void OnSelectedCategoryChanged(string newValue) {
            if (this.SelectedCategoryChanged != null) {
                this.SelectedCategoryChanged(newValue);
            }
        }

        /// <inheritdoc />
        public override bool OnSerialize(NetworkWriter writer, bool forceAll) {
            // Write all values.
            if (forceAll) {
                // A full sync writes only the string, with no dirty mask. The initialState branch
                // of OnDeserialize reads it the same way.
                writer.Write(this.SelectedCategory);
                return true;
            }


            // Write updated values only.
            bool wroteValue = false;
            // Bit 1 is the only synced field. With dirty bits 1, the mask and then the string are
            // written and the method returns true. With dirty bits 0, only the mask is written and
            // it returns false.
            bool dataDirty = (this.syncVarDirtyBits & 1u) != 0u;
            if (dataDirty) {
                if (!wroteValue) {
                    writer.WritePackedUInt32(this.syncVarDirtyBits);
                    wroteValue = true;
                }
                writer.Write(this.SelectedCategory);
            }

            if (!wroteValue) {
                writer.WritePackedUInt32(this.syncVarDirtyBits);
            }

            return wroteValue;
        }

        /// <inheritdoc />
        public override void OnDeserialize(NetworkReader reader, bool initialState) {
            // Read all values.
            if (initialState) {
                // The initial sync sets the field directly and raises no event.
                this.SelectedCategory = reader.ReadString();
                return;
            }

            // Reads the mask written by OnSerialize, then reads the string only when bit 1 is set,
            // keeping the reader in the writer's order.
            int dirtyBits = (int)reader.ReadPackedUInt32();
            if ((dirtyBits & 1) != 0) {
                this.OnSelectedCategoryChanged(reader.ReadString());
            }
        }

        private void UNetVersion() {
        }

        #endregion

        #region Fields

        /// <summary>
        /// The identifier of the selected category.
        /// </summary>
        [SyncVar(hook = "OnSelectedCategoryChanged")]
        public string SelectedCategory;

        #endregion
    }
}
