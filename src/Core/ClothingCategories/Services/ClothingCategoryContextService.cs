using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Core.ClothingCategories.Services {
    /// <summary>
    /// Service that allows to retrieve category contexts by string.
    /// </summary>
    public class ClothingCategoryContextService : ContextService<ClothingCategoryContext, string> { }
}
