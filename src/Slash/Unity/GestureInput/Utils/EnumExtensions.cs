using System;

namespace Slash.Unity.GestureInput.Utils {

	public static class EnumExtensions {
		/// <summary>
		/// Whether every flag of option is set in value; an empty option is never set.
		/// </summary>
		public static bool IsOptionSet<T>(this T value, T option) where T : struct, Enum {
			long optionBits = Convert.ToInt64(option);
			return optionBits != 0 && (Convert.ToInt64(value) & optionBits) == optionBits;
		}
	}

}
