/*
 * Adds an identifier lookup to any IClothingDatabase. It returns the first clothing whose
 * Identifier equals the given one, or null when none match.
 */
using System.Linq;
using Belterex.Catalog.Core.Clothings.Data;

namespace Belterex.Catalog.Core.ClothingDatabase.Services
{
	public static class ClothingDatabaseExtensions
	{
		public static Clothing FindClothing(this IClothingDatabase database, string identifier)
		{
			return database.Clothings.FirstOrDefault(clothing => clothing.Identifier == identifier);
		}
	}
}
