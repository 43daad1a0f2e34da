/*
 * Edits a material check's selected materials through one selectable option per available
 * material. A selection change in any option calls OnSettingsChanged, which recomputes IsActive
 * and raises SettingsChanged. ApplySettings writes the selected materials into the check,
 * InitFromFilterCheck reads them back into the options, and ResetSettings clears both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.Filters.Checks;

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
    /// <summary>
    /// Context for a material filter.
    /// </summary>
    public sealed class MaterialFilterSettingsContext : FilterSettingsContext<MaterialFilterCheck>
    {
        #region Constructors and Destructors

        public MaterialFilterSettingsContext(MaterialFilterCheck materialFilterCheck) : base(materialFilterCheck)
        {
            this.Options = new List<MaterialFilterOptionContext>();
            foreach (string material in materialFilterCheck.AvailableMaterials)
            {
                // Options are created in AvailableMaterials order, which is also the order of the
                // list that ApplySettings builds.
                this.Options.Add(new MaterialFilterOptionContext(material, this.OnSettingsChanged));
            }

            // A null Materials list on the check leaves every option unselected.
            this.InitFromFilterCheck();
        }

        protected override bool CheckActiveState()
        {
            return this.Options.Any(option => option.IsSelected);
        }
        #endregion

        #region Public Methods and Operators

        public List<MaterialFilterOptionContext> Options { get; private set; }

        #endregion

        public override bool ApplySettings()
        {
            List<string> materials = this.Options.Where(option => option.IsSelected).Select(option => option.Material).ToList();
            // Returns false only when the check already holds the same materials in the same
            // order; a null list always counts as changed, so even an empty selection is then
            // stored and reported as a change.
            if (this.Check.Materials != null && materials.SequenceEqual(this.Check.Materials))
            {
                // Materials not changed.
                return false;
            }

            this.Check.Materials = materials;
            return true;
        }

        public override void InitFromFilterCheck()
        {
            List<string> materials = this.Check.Materials;
            foreach (MaterialFilterOptionContext option in this.Options)
            {
                option.IsSelected = materials != null && materials.Contains(option.Material);
            }
        }

        public override void ResetSettings()
        {
            foreach (MaterialFilterOptionContext option in this.Options)
            {
                option.IsSelected = false;
            }

            // The check gets null rather than an empty list; InitFromFilterCheck treats null as
            // nothing selected.
            this.Check.Materials = null;
            // Makes sure IsActive and SettingsChanged are updated even if no option was selected,
            // so none of them raised a change.
            this.OnSettingsChanged();
        }
    }
}
