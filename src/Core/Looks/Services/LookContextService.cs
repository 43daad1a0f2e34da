/*
 * Typed context service for LookContext, with all behavior from its generic base.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Core.Looks.Services
{
	public class LookContextService : ContextService<LookContext>
	{
	}
}
