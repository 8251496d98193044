/*
 * Localizes the resource texts and shows an error box and exits when no argument is given.
 * Otherwise it runs the debug form hosting a root device node built from the first argument.
 */
using DebugForm;
using ITV.LocalizationForm;
using QuadeDor.fenvabex_run.Properties;
using System;
using System.Windows.Forms;

namespace QuadeDor
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(Resources));
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new FenvabexRoot(args[0]), 2275, Resources.notifyIcon, Resources.LoggerCaption));
        }
    }
}
