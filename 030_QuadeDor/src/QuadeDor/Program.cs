/*
 * Starts the driver process: it localizes resources, needs a first command-line argument as the
 * root id, sets SprParser's field mapping and the MORPHOLITE_SRV reader type, then runs a debug
 * form hosting a MorphoRoot tree whose children come from createChild.
 */
using System;
using DebugForm;
using ITV.Misc;
using SharpUtils;
using System.Collections.Generic;
using ITV.LocalizationForm;
using QuadeDor.MorphoLite_run;
using QuadeDor.MorphoLite_run.Properties;
using System.Windows.Forms;

namespace QuadeDor
{
    internal static class Program 
    {
        /// <summary>
        /// Only MORPHOLITE_SRV children are allowed; any other source type throws and stops
        /// building the tree.
        /// </summary>
        private static TreeBase createChild(Msg msg)
        {
            switch (msg.SourceType)
            {
                case "MORPHOLITE_SRV": return new MorphoLiteServer(msg);
                default: throw new InvalidOperationException("Bad tree structure");
            }
        }

        [STAThread]
        private static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            UILocalizer.Get().LocalizeResource(typeof(Resources));
            // Without an argument an error box is shown and the process exits before any tree is
            // built.
            if (args.Length < 1)
            {
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK); 
                return;
            }
            SprParser.Init(new Dictionary<int, string> { { 0, "morpholite_fingerprint" }, { 1, "surname" } });
            SprParser.InitReaderTypes(new[] { "MORPHOLITE_SRV" });
            System.Windows.Forms.Application.Run(new DebugForm.DebugForm(new MorphoRoot(args[0], createChild), 2345, Resources.notifyIcon, Resources.LoggerCaption));
        }
    }
}
