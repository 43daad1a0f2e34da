/*
 * Scene component for one filter control. Awake deactivates each mapped prefab, so template
 * objects placed in the scene stay hidden. When a context is registered, the mappings create a
 * control matching its settings, and the control is attached under FilterSettingsAnchor.
 */
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    public class FilterControlView : DataContextView<FilterControlContext>
    {
        #region Inspector

        public FilterSettingsControlMappings FilterSettingsControlMappings;
        public Transform FilterSettingsAnchor;

        #endregion

        #region MonoBehaviour
        
        protected override void Awake()
        {
            base.Awake();

            // Both the mappings and their list may be absent; then nothing is hidden.
            if (FilterSettingsControlMappings != null && FilterSettingsControlMappings.FilterSettingsControls != null)
            {
                foreach (var filterSettingsControl in FilterSettingsControlMappings.FilterSettingsControls)
                {
                    if (filterSettingsControl.Prefab != null)
                    {
                        // Prefabs that are scene objects would otherwise show up as extra controls
                        // next to the instances created from them.
                        filterSettingsControl.Prefab.SetActive(false);
                    }
                }
            }
        }

        #endregion

        #region DataContextView

        protected override void RegisterContext(FilterControlContext context)
        {
            base.RegisterContext(context);

            if (FilterSettingsControlMappings != null)
            {
                var settingsContext = context.Settings;
                // The result can be null when no mapping fits these settings; then nothing is
                // attached.
                var settingsControl = FilterSettingsControlMappings.InstantiateControl(settingsContext);
                if (settingsControl != null)
                {
                    settingsControl.transform.SetParent(this.FilterSettingsAnchor);
                    // SetParent keeps world scale by default, which can change local scale under a
                    // scaled anchor. Resetting to one makes the control take the anchor's scale.
                    settingsControl.transform.localScale = Vector3.one;
                }
            }
        }

        #endregion
    }
}
