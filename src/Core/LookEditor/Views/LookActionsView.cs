/*
 * Unity view for the look action panel, holding a screenshot capture component and an
 * inspector-set list of names and asset strings that label looks by position.
 */
using System;
using System.Collections.Generic;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.LookShot.Views;

namespace Belterex.Catalog.Core.LookEditor.Views {
	public class LookActionsView : DataContextView<LookActionsContext> {
		[Serializable]
		public class LookVisualization {
			public string Asset;
			public string Name;
		}

		public LookShotCapture LookShotCapture;

		public List<LookVisualization> LookVisualizations;

		public LookVisualization GetLookVisualization(int lookIndex) {
			// Any index outside the list, including every index when the list is empty, returns
			// null so the caller falls back to a default name.
			if (lookIndex < 0 || lookIndex >= this.LookVisualizations.Count) return null;
			return this.LookVisualizations[lookIndex];
		}
	}
}
