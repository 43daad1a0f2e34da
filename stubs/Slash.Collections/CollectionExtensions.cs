// Stand-in for Slash.Collections.Extensions (outside code, not in this repository): extension
// methods on sequences and lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Slash.Collections.Extensions {
	public static class CollectionExtensions {
		/// <summary>Index of the first item that matches, -1 when none does.</summary>
		public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> match) {
			var index = 0;
			foreach (var item in items) {
				if (match(item)) {
					return index;
				}
				++index;
			}
			return -1;
		}

		/// <summary>Removes the item at oldIndex and inserts it at newIndex.</summary>
		public static void Move<T>(this IList<T> list, int oldIndex, int newIndex) {
			var item = list[oldIndex];
			list.RemoveAt(oldIndex);
			list.Insert(newIndex, item);
		}

		/// <summary>True when both hold the same items the same number of times, in any order.</summary>
		public static bool ScrambledEquals<T>(this IEnumerable<T> first, IEnumerable<T> second) {
			if (first == null || second == null) {
				return ReferenceEquals(first, second);
			}
			var counts = new Dictionary<T, int>();
			var nullCount = 0;
			foreach (var item in first) {
				if (item == null) {
					++nullCount;
				} else {
					counts.TryGetValue(item, out var count);
					counts[item] = count + 1;
				}
			}
			foreach (var item in second) {
				if (item == null) {
					--nullCount;
				} else if (counts.TryGetValue(item, out var count) && count > 0) {
					counts[item] = count - 1;
				} else {
					return false;
				}
			}
			return nullCount == 0 && counts.Values.All(count => count == 0);
		}

		/// <summary>Shuffles in place (Fisher-Yates) with the given random source.</summary>
		public static void Shuffle<T>(this IList<T> list, Random random) {
			for (var i = list.Count - 1; i > 0; --i) {
				var j = random.Next(i + 1);
				var item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
	}
}
