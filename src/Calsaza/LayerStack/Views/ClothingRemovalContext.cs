/*
 * Data context for a garment's removal gauge: it exposes a bindable RemovalRatio and a Remove
 * event that DoRemove raises.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.LayerStack.Views {

	public class ClothingRemovalContext : Context {

		private readonly Property<float> removalRatioProperty = new Property<float>();

		public float RemovalRatio {
			get { return this.removalRatioProperty.Value; }
			set { this.removalRatioProperty.Value = value; }
		}

		public event System.Action Remove;

		public void DoRemove() {
			this.OnRemove();
		}

		private void OnRemove() {
			Remove?.Invoke();
		}

	}

}
