/*
 * Sets a control's Enabled flag by marshalling the change onto the UI thread of its containing
 * form.
 */
using System;
using System.Windows.Forms;

namespace ExtentionLib
{
    internal static class Utils
    {
        #region Functions

        internal static void InvokeSetControlEnabled(Control ctrl, bool isEnabled)
        {
            ctrl.FindForm().Invoke(new Action<Control, bool>
            ((x, y) => { x.Enabled = y; }), ctrl, isEnabled);
        }

        #endregion
    }
}
