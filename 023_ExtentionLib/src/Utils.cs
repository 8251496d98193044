/*
 * Lets background threads change WinForms controls: each helper passes its change to the owning
 * form's Invoke, which runs it on the UI thread and blocks the caller until it is done.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExtentionLib
{
    /// <summary>Control changes from any thread, made on the form's UI thread (Invoke waits for them).</summary>
    internal static class Utils
    {
        /// <summary>
        /// The control must already sit on a form, because FindForm returns null otherwise.
        /// </summary>
        private static void Do(Control ctrl, Action action) { ctrl.FindForm().Invoke(action); }

        internal static void InvokeSetControlEnabled(Control ctrl, bool isEnabled) { Do(ctrl, () => ctrl.Enabled = isEnabled); }

        internal static void InvokeAddTexboxTextwithlb(TextBox tb, string text) { Do(tb, () => tb.AppendText(text + Environment.NewLine)); }

        internal static void InvokeSetTexboxText(TextBox tb, string text) { Do(tb, () => tb.Text = text); }

        internal static void InvokeRemoveTexboxText(TextBox tb) { Do(tb, tb.Clear); }

        internal static void InvokeSetLabelText(Label label, string text) { Do(label, () => label.Text = text); }

        internal static void InvokeSetListBoxValues(ListBox lb, List<string> values)
        {
            Do(lb, () => { lb.Items.Clear(); lb.Items.AddRange(values.ToArray()); });
        }

        internal static bool InvokeHasListBoxItems(ListBox lb)
        {
            bool has = false;
            // Because Invoke waits, has is already set when it is returned.
            Do(lb, () => has = lb.Items.Count > 0);
            return has;
        }
    }
}
