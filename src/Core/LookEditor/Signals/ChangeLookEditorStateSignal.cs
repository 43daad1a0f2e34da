/*
 * Signal that carries one boolean to change the look editor state.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.LookEditor.Signals
{
	public class ChangeLookEditorStateSignal : Signal<bool>
	{
	}
}
