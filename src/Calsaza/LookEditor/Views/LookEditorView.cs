/*
 * Sets the editor's CanEdit flag when a context is attached to the view.
 */
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.LookEditor.Network;

namespace Belterex.Catalog.Calsaza.LookEditor.Views
{
	public class LookEditorView : DataContextView<LookEditorContext>
	{
		public LookEditorNetworkState NetworkState;

		protected override void RegisterContext(LookEditorContext context)
		{
			base.RegisterContext(context);
			// Editing is allowed when no NetworkState is assigned, or when it reports authority.
			context.CanEdit = NetworkState == null || NetworkState.hasAuthority;
		}
	}
}
