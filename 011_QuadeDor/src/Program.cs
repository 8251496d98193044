/*
 * Starts the driver: it localizes the resource strings, checks for a command-line argument and
 * then runs a debug window over a Root tree, whose child nodes are built by createDelegate from
 * each message's source type.
 */
#region

using System;
using System.Windows.Forms;
using DebugForm;
using ITV.Misc;
using ITV.LocalizationForm;
using QuadeDor.run.Devices;
using QuadeDor.run.Properties;
using SharpHandlers;
using SharpUtils;

#endregion

namespace QuadeDor
{
    internal static class Program
    {
        /// <summary>
        /// Picks the node class by the message's source type; any other type yields null.
        /// </summary>
        private static TreeBase createDelegate(Msg msg)
        {
            switch (msg.SourceType)
            {
                case "FIBERSENSYS_DEVICE":
                    return new HeadDevice(msg);
                case "FIBERSENSYS_CHANNEL":
                    return new Channel(msg);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof (Resources));

            // Without at least one argument only an error box is shown, and no window or tree is
            // made.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate, true, false), 2388,
                Resources.notifyIcon_Icon, Resources.LoggerCaption));
        }
    }
}
