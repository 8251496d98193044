using System;

namespace PropWrapper
{
    // UTILS for Prop Wrapper
    internal static class PropUtils
    {
        // prop :: tooltips for requires date skip by dates combo
        internal static void SetupTooltipsForDatesCombo(System.Windows.Forms.ToolTip toolTip, System.Windows.Forms.ComboBox combo)
        {
            // The index order must match the item order in the combo: skip, exclude, include. Any
            // other index, including -1 for no selection, leaves the previous tooltip in place.
            switch (combo.SelectedIndex)
            {
                case 0:
                    toolTip.SetToolTip(combo, vas_prop_wrapper.Properties.Resources.TIME_SKIP_TOOLTIP);
                    break;
                case 1:
                    toolTip.SetToolTip(combo, vas_prop_wrapper.Properties.Resources.TIME_EXCLUDE_TOOLTIP);
                    break;
                case 2:
                    toolTip.SetToolTip(combo, vas_prop_wrapper.Properties.Resources.TIME_INCLUDE_TOOLTIP);
                    break;
            }
        }

        // constants, default min and max timeout value
        internal static readonly int MIN_APB_TIMEOUT = 10;              // 10 second
        /// <summary>
        /// 3600 * 24 = 86400 seconds.
        /// </summary>
        internal static readonly int MAX_APB_TIMEOUT = 3600 * 24;       // 1 day
    }

    // extenstion methods for TableLayoutPanel
    internal static class TableLayoutExtenstion
    {
        // prop :: hide or show all subcontrols in table layout row by any child control
        internal static void SetRowVisibilityByControl(this System.Windows.Forms.TableLayoutPanel panel, System.Windows.Forms.Control control, Boolean isVisible)
        {
            // GetRow gives -1 when the control is not placed in this panel.
            int row = panel.GetRow(control);

            // uncorrect row number
            // control not found in panel
            if (row < 0)
                return;

            // set visibility of all row controls
            for (int i = 0; i < 2; ++i)
            {
                // Only columns 0 and 1 are visited, so controls in any further column keep their
                // visibility. Empty cells give null.
                System.Windows.Forms.Control c = panel.GetControlFromPosition(i, row);
                if (c == null)
                    continue;

                c.Visible = isVisible;
            }

            // reset row height if hide
            panel.RowStyles[row].Height = isVisible ? 24 : 0;
        }
    }
}
