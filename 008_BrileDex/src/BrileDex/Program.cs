/*
 * Entry point. It localizes the resources and requires the object identifier as its first
 * argument. It registers the extended user parameter names with SprParser, keyed by their index,
 * then runs a debug form around a Root tree node.
 */
namespace BrileDex
{
    using DebugForm;
    using SharpHandlers;
    using SharpUtils;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// Passed to Root as its child factory; every request for a child object throws.
        /// </summary>
        private static TreeBase createChild(ITV.Misc.Msg msg)
        {
            throw new NotSupportedException("No child objects supported");
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(run.Properties.Resources));

            // Without an argument only an error box is shown and the program exits.
            if (args == null || args.Length < 1)
                MessageBox.Show(run.Properties.Resources.ErrorNoParameters, run.Properties.Resources.ErrorCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                SprParser.Init(Constants.Params.EXT_USER_SYNC_PARAMS.Select((s, i) => new { i, s }).ToDictionary(p => p.i, p => p.s), null, null);

                Application.Run(new DebugForm(new Root(args[0], createChild), 2391, run.Properties.Resources.AppIcon, "BrileDex"));
            }
        }
    }
}
