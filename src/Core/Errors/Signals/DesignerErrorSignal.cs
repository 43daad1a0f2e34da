/*
 * Signal that carries one error message string to DesignerErrorMediator listeners.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Errors.Signals
{
	public class DesignerErrorSignal : Signal<string>
	{
	}
}
