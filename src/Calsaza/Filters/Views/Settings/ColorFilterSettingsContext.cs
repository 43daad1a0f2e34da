/*
 * Edits a color check's selected colors through one selectable option per available color. A
 * selection change in any option calls OnSettingsChanged, which recomputes IsActive and raises
 * SettingsChanged. ApplySettings writes the selected colors into the check, InitFromFilterCheck
 * reads them back into the options, and ResetSettings clears both the options and the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belterex.Catalog.Core.Filters.Checks;

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
    /// <summary>
    /// Context for a color filter.
    /// </summary>
    public sealed class ColorFilterSettingsContext : FilterSettingsContext<ColorFilterCheck>
    {
        #region Constructors and Destructors

        public ColorFilterSettingsContext(ColorFilterCheck colorFilterCheck) : base(colorFilterCheck)
        {
            this.ColorButtons = new List<ColorFilterOptionContext>();
            foreach (Color color in colorFilterCheck.AvailableColors)
            {
                // Options are created in AvailableColors order, so the list that ApplySettings
                // builds from selected options also follows that order.
                this.ColorButtons.Add(new ColorFilterOptionContext(color, this.OnSettingsChanged));
            }

            // A null Colors list on the check leaves every option unselected.
            this.InitFromFilterCheck();
        }

        #endregion

        #region Public Properties

        public List<ColorFilterOptionContext> ColorButtons { get; private set; }

        protected override bool CheckActiveState()
        {
            return this.ColorButtons.Any(colorButton => colorButton.IsSelected);
        }

        #endregion

        #region Public Methods and Operators

        public override bool ApplySettings()
        {
            List<Color> colors = this.ColorButtons.Where(colorButton => colorButton.IsSelected).Select(colorButton => colorButton.Color).ToList();
            // Returns false only when the check already holds the same colors in the same order. A
            // null list always counts as changed, so applying with nothing selected to a check
            // without colors stores an empty list and returns true.
            if (this.Check.Colors != null && colors.SequenceEqual(this.Check.Colors))
            {
                // Colors not changed.
                return false;
            }

            this.Check.Colors = colors;
            return true;
        }

        public override void InitFromFilterCheck()
        {
            List<Color> colors = this.Check.Colors;
            foreach (ColorFilterOptionContext colorButton in this.ColorButtons)
            {
                colorButton.IsSelected = colors != null && colors.Contains(colorButton.Color);
            }
        }

        public override void ResetSettings()
        {
            foreach (ColorFilterOptionContext colorButton in this.ColorButtons)
            {
                colorButton.IsSelected = false;
            }

            // The check gets null rather than an empty list; InitFromFilterCheck treats null as
            // nothing selected.
            this.Check.Colors = null;
            // Deselecting options may already have raised this through their callbacks; this call
            // makes sure IsActive and SettingsChanged are updated even when no option was selected
            // before.
            this.OnSettingsChanged();
        }

        #endregion
    }
}
