// Stand-in for Slash.Collections.Utils (outside code, not in this repository): sequence helpers
// for logs and hashing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Slash.Collections.Utils {
	public static class CollectionUtils {
		/// <summary>Hash that depends on the elements in order, not on the sequence instance.</summary>
		public static int GetSequenceHashCode<T>(IEnumerable<T> items) {
			if (items == null) {
				return 0;
			}
			unchecked {
				var hash = 17;
				foreach (var item in items) {
					hash = hash * 31 + (item == null ? 0 : EqualityComparer<T>.Default.GetHashCode(item));
				}
				return hash;
			}
		}

		/// <summary>The items' strings joined by the separator.</summary>
		public static string Implode<T>(IEnumerable<T> items, string separator) {
			return items == null ? string.Empty : string.Join(separator, items);
		}

		/// <summary>"[a, b, c]", or "null" for no sequence.</summary>
		public static string ToString(IEnumerable items) {
			return items == null ? "null" : "[" + string.Join(", ", items.Cast<object>()) + "]";
		}
	}
}
