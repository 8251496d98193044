/*
 * Starts the module: the static constructor runs before Main, enabling dump collection and
 * configuring log4net from a file beside the executable. Main then localizes resources, requires
 * the object id as the first argument and runs a DebugForm around a Handler for that id.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DebugForm;
using ITV.LocalizationForm;
using log4net;
using SharpHandlers;

namespace DbImport2.DbImport2Run
{
    internal static class Program
    {
        internal static ILog Log;

        [STAThread]
        private static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(Resources.Resources));
            // Without an argument there is no object id for the Handler, so an error box is shown
            // and the process exits.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.Resources.NoParametersError, Resources.Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new Handler(args[0]), 9324, Resources.Resources.notifyIcon, Resources.Resources.LoggerCaption));
        }

        static Program()
        {
            Utility.EnableDumpCollector();
            
            // Include config file.
            var configFileName = Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config").Replace(".run", ".config");
            // The config path swaps the .exe or .run suffix for .config; a missing file is thrown
            // and caught like any other setup error, so startup continues.
            try
            {
                if (File.Exists(configFileName))
                {
                    log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(configFileName));
                }
                else
                {
                    throw new FileNotFoundException(string.Format("File '{0}' not found", configFileName));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Init log4net: " + e.Message);
            }

            Log = LogManager.GetLogger(typeof(Program));
            Log.Info("======================================================");
            
        }
    }
}
