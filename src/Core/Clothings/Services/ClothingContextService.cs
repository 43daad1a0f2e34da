using System.Collections.Generic;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Clothings.Services
{
    /// <summary>
    ///   Service that manages clothing contexts.
    /// </summary>
    public class ClothingContextService : ContextService<ClothingContext, string>
    {
        /// <summary>
        ///   Tries to find other clothings which are variants of the passed clothing.
        /// </summary>
        /// <param name="clothing">Clothing context to get variants for.</param>
        /// <returns>Enumeration of clothing variants. Empty, if no clothing variant was found.</returns>
        public IEnumerable<ClothingContext> FindClothingVariants(ClothingContext clothing)
        {
            // A null context yields an empty sequence instead of throwing.
            if (clothing == null)
            {
                yield break;
            }

            // A variant points to its main clothing; a main clothing has none, so it stands for
            // itself.
            var mainClothing = clothing.MainClothing ?? clothing;

            foreach (var existingClothing in this.Contexts)
            {
                // Yields the main clothing and all its direct variants, including the passed
                // clothing itself.
                if (existingClothing == mainClothing || existingClothing.MainClothing == mainClothing)
                {
                    yield return existingClothing;
                }
            }
        }
    }
}
