/*
 * Entry point. It sets up log4net from a config file beside the executable, then starts the debug
 * form with a Root tree built from the first command-line argument. createDelegate is the factory
 * the tree uses to build child nodes by their source type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DebugForm;
using ITV.LocalizationForm;
using ITV.Misc;
using log4net;
using log4net.Config;
using SharpUtils;
using dsc.run.Devices;
using dsc.run.Properties;

namespace dsc.run
{
    internal static class Program
    {
        internal static log4net.ILog Log;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static Program()
        {
            // Both ".exe" and ".run" in the path are replaced with ".config".
            var executingFile = Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config").Replace(".run", ".config");
            try
            {
                if (File.Exists(executingFile))
                {
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(executingFile));
                }
                else
                {
                    throw new FileNotFoundException(string.Format("File '{0}' not found", executingFile));
                }
            }
            catch (Exception e)
            {
                // A missing or unreadable config file is only written to the console; the logger
                // below is created anyway.
                Console.WriteLine("Init log4net: " + e.Message);
            }
            Log = LogManager.GetLogger(typeof(Program));
            Log.Info("======================================================");

        }

        private static TreeBase createDelegate(Msg msg)
        {
            switch (msg.SourceType)
            {
                case "DSC_PARTITION":
                    return new Partition(msg);
                case "DSC_ZONE":
                    return new Zone(msg);
                // Any other source type stops tree building with an exception.
                default:
                    throw new InvalidOperationException("Bad tree structure");
            }
        }

        [System.STAThread]
        private static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(dsc.run.Properties.Resources));
            // The first argument is required. Without it an error box is shown and the program
            // exits.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Properties.Resources.NoParametersError, Properties.Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate), new ResourceWrapper()));
        }
    }
}
