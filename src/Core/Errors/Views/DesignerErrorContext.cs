/*
 * Data-bind context that holds the camera transform and the current error text. Each property
 * wraps a Property, so bound UI sees value changes. DesignerErrorView sets Error to null to clear
 * it.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Errors.Views
{
	public class DesignerErrorContext : Context
	{
		private readonly Property<Transform> cameraTransformProperty = new Property<Transform>();
		private readonly Property<string> errorProperty = new Property<string>();

		public Transform CameraTransform
		{
			get
			{
				return this.cameraTransformProperty.Value;
			}
			set
			{
				this.cameraTransformProperty.Value = value;
			}
		}

		public string Error
		{
			get
			{
				return this.errorProperty.Value;
			}
			set
			{
				this.errorProperty.Value = value;
			}
		}
	}
}
