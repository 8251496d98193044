/*
 * Sets up log4net from a config file beside the executable, then runs a DebugForm hosting one
 * Velocity handler whose id is the first command-line argument.
 */
namespace Velocity.Run;

using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using global::Velocity.Run.Resources;

internal static class Program
{
    internal static log4net.ILog Log;

    static Program()
    {
        // Both replacements are case-sensitive and apply to every match in the full path; for
        // example ...\Velocity.exe becomes ...\Velocity.config.
        string configFileName = Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config").Replace(".run", ".config");
        try
        {
            if (File.Exists(configFileName))
                log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(configFileName));
            else
                throw new FileNotFoundException(String.Format("File '{0}' not found", configFileName));
        }
        catch (Exception ex)
        {
            // Any configuration error, including a missing file, is only printed, so startup
            // continues and Log is still assigned below.
            Console.WriteLine("Init log4net: " + ex.Message);
        }
        
        Log = log4net.LogManager.GetLogger(typeof(Program));

        Log.Info("======================================================");
    }

    [STAThread]
    private static void Main(string[] args)
    {
        if (args.Length < 1)
        {
            MessageBox.Show(Resources.Resources.NoParametersError, Resources.Resources.ErrorCaption, MessageBoxButtons.OK);
            return;
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        Application.Run(new DebugForm.DebugForm(new Velocity(args[0]), 2274, Resources.Resources.notifyIcon, Resources.Resources.LoggerCaption));
    }
}
