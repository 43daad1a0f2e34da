/*
 * Parameterless signal, bound by ClothingCategoryConfig as a shared cross-context singleton.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingCategories.Signals {
    public class ClothingCategoriesInitializedSignal : Signal { }
}
