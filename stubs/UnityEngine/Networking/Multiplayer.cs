// Stand-in for the engine's old multiplayer layer in UnityEngine.Networking (NetworkBehaviour,
// SyncVarAttribute, SyncList<T>, SyncListString, NetworkWriter, NetworkReader, NetworkServer;
// outside code, not in this repository). There is a single machine: it is the server and its own
// local client and has authority over every networked object. Writer and reader share one byte
// format (packed unsigned integers, length-prefixed UTF-8 strings) so state round-trips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine.Networking {
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute {
		public string hook;
	}

	public static class NetworkServer {
		/// <summary>True: this machine is a host whose local client is always connected.</summary>
		public static bool localClientActive { get { return true; } }

		public static bool active { get { return true; } }
	}

	public class NetworkBehaviour : MonoBehaviour {
		public bool isServer { get { return true; } }

		public bool isClient { get { return true; } }

		public bool hasAuthority { get { return true; } }

		public bool localPlayerAuthority { get { return true; } }

		/// <summary>Set while a sync variable's hook runs, so that the hook may set the value again.</summary>
		protected bool syncVarHookGuard { get; set; }

		/// <summary>One bit per sync variable that changed since the last clear.</summary>
		public uint syncVarDirtyBits { get; private set; }

		public void SetDirtyBit(uint dirtyBit) {
			this.syncVarDirtyBits |= dirtyBit;
		}

		public void ClearAllDirtyBits() {
			this.syncVarDirtyBits = 0u;
		}

		/// <summary>Stores the value and marks its dirty bit when it differs from the field.</summary>
		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit) {
			if (EqualityComparer<T>.Default.Equals(value, fieldValue)) {
				return;
			}
			fieldValue = value;
			this.SetDirtyBit(dirtyBit);
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) {
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState) {
		}
	}

	/// <summary>A list whose changes are reported through Callback with the operation and index.</summary>
	public class SyncList<T> : IList<T> {
		public enum Operation {
			OP_ADD,
			OP_CLEAR,
			OP_INSERT,
			OP_REMOVE,
			OP_REMOVEAT,
			OP_SET,
			OP_DIRTY
		}

		public delegate void SyncListChanged(Operation op, int itemIndex);

		readonly List<T> items = new List<T>();

		public SyncListChanged Callback { get; set; }

		public int Count { get { return this.items.Count; } }

		public bool IsReadOnly { get { return false; } }

		public T this[int index] {
			get { return this.items[index]; }
			set {
				this.items[index] = value;
				this.Changed(Operation.OP_SET, index);
			}
		}

		public void Add(T item) {
			this.items.Add(item);
			this.Changed(Operation.OP_ADD, this.items.Count - 1);
		}

		public void Clear() {
			this.items.Clear();
			this.Changed(Operation.OP_CLEAR, 0);
		}

		public void Insert(int index, T item) {
			this.items.Insert(index, item);
			this.Changed(Operation.OP_INSERT, index);
		}

		public bool Remove(T item) {
			int index = this.items.IndexOf(item);
			if (index < 0) {
				return false;
			}
			this.items.RemoveAt(index);
			this.Changed(Operation.OP_REMOVE, index);
			return true;
		}

		public void RemoveAt(int index) {
			this.items.RemoveAt(index);
			this.Changed(Operation.OP_REMOVEAT, index);
		}

		public bool Contains(T item) { return this.items.Contains(item); }
		public int IndexOf(T item) { return this.items.IndexOf(item); }
		public void CopyTo(T[] array, int arrayIndex) { this.items.CopyTo(array, arrayIndex); }
		public IEnumerator<T> GetEnumerator() { return this.items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.items.GetEnumerator(); }

		void Changed(Operation op, int itemIndex) {
			this.Callback?.Invoke(op, itemIndex);
		}
	}

	public class SyncListString : SyncList<string> {
	}

	public class NetworkWriter {
		readonly MemoryStream stream = new MemoryStream();

		public int Position { get { return (int)this.stream.Position; } }

		public byte[] ToArray() { return this.stream.ToArray(); }

		/// <summary>7 bits per byte, low bits first; the high bit says another byte follows.</summary>
		public void WritePackedUInt32(uint value) {
			while (value >= 0x80u) {
				this.stream.WriteByte((byte)(value | 0x80u));
				value >>= 7;
			}
			this.stream.WriteByte((byte)value);
		}

		/// <summary>Null is written as length 0, any other string as its UTF-8 length + 1, then the bytes.</summary>
		public void Write(string value) {
			if (value == null) {
				this.WritePackedUInt32(0u);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			this.WritePackedUInt32((uint)bytes.Length + 1u);
			this.stream.Write(bytes, 0, bytes.Length);
		}
	}

	public class NetworkReader {
		readonly byte[] buffer;
		int position;

		public NetworkReader(byte[] buffer) {
			this.buffer = buffer ?? new byte[0];
		}

		public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) {
		}

		public int Position { get { return this.position; } }

		public uint ReadPackedUInt32() {
			uint value = 0u;
			for (int shift = 0; ; shift += 7) {
				if (shift > 28) {
					throw new InvalidDataException("Packed integer is too long");
				}
				byte b = this.ReadByte();
				value |= (uint)(b & 0x7f) << shift;
				if ((b & 0x80) == 0) {
					return value;
				}
			}
		}

		public string ReadString() {
			uint length = this.ReadPackedUInt32();
			if (length == 0u) {
				return null;
			}
			int count = (int)(length - 1u);
			if (count > this.buffer.Length - this.position) {
				throw new EndOfStreamException("String runs past the end of the buffer");
			}
			string value = Encoding.UTF8.GetString(this.buffer, this.position, count);
			this.position += count;
			return value;
		}

		byte ReadByte() {
			if (this.position >= this.buffer.Length) {
				throw new EndOfStreamException("Read past the end of the buffer");
			}
			return this.buffer[this.position++];
		}
	}
}
