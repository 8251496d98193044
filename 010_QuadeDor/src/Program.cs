/*
 * Entry point: localizes the resource strings, requires the server id as the first argument, and
 * runs the debug window with a GarlerexServer root. createDelegate is the factory the tree uses to
 * build each child node from its Msg, choosing the class by SourceType.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using SharpUtils;
using ITV.Misc;

namespace QuadeDor
{
    static class Program
    {
        private static TreeBase createDelegate(Msg msg)
        {
            switch (msg.SourceType)
            {
                // Both "GARLEREX_EF127" and "GARLEREX_EF2000" build the same controller class.
                case "GARLEREX_EF127":
                    return new GarlerexController(msg); 
                case "GARLEREX_DRY_CONTACT":
                    return new GarlerexDryContacts(msg);
                case "GARLEREX_RELAY":
                    return new GarlerexRelay(msg);
                case "GARLEREX_EF2000":
                    return new GarlerexController(msg);
                case "GARLEREX_SENSOR_LINE":
                    return new GarlerexSensorLine(msg);
                case "GARLEREX_GROUP_ZONE":
                    return new GarlerexGroupZone(msg);
                default:
                    // Any other source type stops tree construction with an exception.
                    throw new InvalidOperationException("Bad tree structure");
            } 
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Runs before any resource string is shown, including the missing-argument message
            // below.
            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(Garlerex_run.Properties.Resources));

            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Garlerex_run.Properties.Resources.NoParametersError, Garlerex_run.Properties.Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new GarlerexServer(args[0], createDelegate), 2349, Garlerex_run.Properties.Resources.notifyIcon_Icon, Garlerex_run.Properties.Resources.LoggerCaption));
        }
    }
}
