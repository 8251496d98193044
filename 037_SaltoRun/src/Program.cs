/*
 * Opens a Windows Forms debug window around a Salto instance built from the first command-line
 * argument, with the port, tray icon and logger caption taken from resources.
 */
using System;
using System.Windows.Forms;
using log4net;
using SharpHandlers;
using ITV.Misc;
using DebugForm;
using Salto.Run.Types;
using Salto.Properties;

namespace Salto.Run
{
    public class ResourceWrapper : DebugForm.StartupParameters
    {
        /// <summary>
        /// ushort.Parse throws if the Port resource is not a whole number from 0 to 65535.
        /// </summary>
        public ResourceWrapper() :
            base(ushort.Parse(Resources.Port), Resources.notifyIcon, Resources.LoggerCaption)
        {
        }
    }

    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // With no arguments, the process exits without showing a window.
            if (args.Length > 0)
                Application.Run(new DebugForm.DebugForm(new Salto(args[0]), new ResourceWrapper()));
        }
    }
}
