/*
 * Shows the latest error through its data context and clears it after ErrorDisplayDuration
 * seconds, unless a newer message has replaced it by then.
 */
using System.Collections;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;

namespace Belterex.Catalog.Core.Errors.Views
{
	public class DesignerErrorView : DataContextView<DesignerErrorContext>
	{
		public int ErrorDisplayDuration = 10;

		public void AddError(string error)
		{
			this.Context.Error = error;
			StartCoroutine(RemoveErrorAfterDelay(error, ErrorDisplayDuration));
		}

		[ContextMenu("Trigger test error")]
		public void TriggerTestError()
		{
			AddError("Just a test, don't worry!");
		}

		protected override void Awake()
		{
			base.Awake();
			this.Context = new DesignerErrorContext();
		}

		private IEnumerator RemoveErrorAfterDelay(string error, int delay)
		{
			yield return new WaitForSeconds(delay);
			// This compares string values. With duration 10, "A" at 0 s then "B" at 4 s leaves B
			// up at 10 s and clears it at 14 s. An identical message sent again at 5 s is cleared
			// at 10 s.
			if (this.Context.Error == error)
			{
				this.Context.Error = null;
			}
		}
	}
}
