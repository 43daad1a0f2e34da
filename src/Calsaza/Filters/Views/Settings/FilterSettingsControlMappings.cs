#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Core.Utils;
using UnityEngine;

#endregion

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
	/// <summary>
	/// ScriptableObject for mapping filter settings contexts to filter settings views (prefabs).
	/// </summary>
	[CreateAssetMenu(fileName = "FilterSettingsControls", menuName = "Catalog/Filter Settings Controls", order = 1)]
	public class FilterSettingsControlMappings : ScriptableObject
	{
		#region Fields

		/// <summary>
		/// Mappings of setting context type to prefab.
		/// </summary>
		public List<FilterSettingsControl> FilterSettingsControls;

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Returns the matching prefab for the passed setting context.
		/// </summary>
		/// <returns>Matching prefab.</returns>
		public GameObject FindPrefab(FilterSettingsContext filterSettingsContext)
		{
			// A null context, a missing list or an unmapped type all give null and no exception.
			if (filterSettingsContext == null)
			{
				return null;
			}

			// The first mapping whose type equals the exact runtime type wins; subclasses do not
			// match their base type's entry.
			FilterSettingsControl control = this.FilterSettingsControls == null ? null :
				this.FilterSettingsControls.FirstOrDefault(filterSettingsControl => filterSettingsControl.FilterSettingsType == filterSettingsContext.GetType());
			return control == null ? null : control.Prefab;
		}

		/// <summary>
		/// Instantiates the matching prefab for the passed setting context.
		/// </summary>
		/// <returns>Instantiated prefab.</returns>
		public GameObject InstantiateControl(FilterSettingsContext filterSettingsContext)
		{
			GameObject prefab = this.FindPrefab(filterSettingsContext);
			if (prefab == null)
			{
				return null;
			}

			// The prefab may be inactive; the clone is activated only after its context is set, so
			// it does not enable without data.
			GameObject createdControl = Instantiate(prefab);
			ContextHolder contextHolder = createdControl.GetComponent<ContextHolder>();
			if (contextHolder == null)
			{
				// Prefabs without a ContextHolder get one, so every created control can hold its
				// context.
				contextHolder = createdControl.AddComponent<ContextHolder>();
			}

			contextHolder.Context = filterSettingsContext;
			createdControl.SetActive(true);
			return createdControl;
		}

		#endregion

		#region Nested Types

		[Serializable]
		public class FilterSettingsControl
		{
			#region Fields

			[TypeSelection(BaseType = typeof(FilterSettingsContext))]
			public string FilterSettingsTypeString;

			public GameObject Prefab;

			#endregion

			#region Public Properties

			public Type FilterSettingsType
			{
				get
				{
					// The type is resolved from its string on every access.
					return ReflectionUtils.FindType(this.FilterSettingsTypeString);
				}
			}

			#endregion
		}

		#endregion
	}
}
