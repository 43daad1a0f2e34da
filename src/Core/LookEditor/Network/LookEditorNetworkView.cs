/*
 * Network view typed to LookEditorNetworkState; warning 618, for obsolete members, is suppressed.
 */
using Belterex.Catalog.Core.Network.Views;

namespace Belterex.Catalog.Core.LookEditor.Network
{
	#pragma warning disable 618
	public class LookEditorNetworkView : BaseNetworkView<LookEditorNetworkState>
	{
	}
	#pragma warning restore 618
}
