/*
 * Entry point. It localizes the resources and, when at least one argument is given, builds the
 * Intrepid3 driver from args[0] and a factory that maps each message's source type to a tree
 * object class. The driver is wrapped in the debug form, whose message loop is then run. The
 * performance form is created before the loop starts.
 */
using ITV.LocalizationForm;
using SharpHandlers;
using SharpUtils;
using System;
using System.Windows.Forms;

namespace QuadeDor
{
    internal static class Program
    {
        internal static PerformanceForm PerformanceFormInst { get; private set; }

        static TreeBase createDelegate(ITV.Misc.Msg msg)
        {
            // Each source type string selects one object class; an unknown type throws
            // InvalidOperationException.
            switch (msg.SourceType)
            {
                case "INTREPID3_PM":
                    return new IntrepidDevicePM(msg);
                case "INTREPID3_MTP":
                    return new IntrepidDeviceMTP(msg);
                case "INTREPID3_330":
                    return new IntrepidDevice330(msg);
                case "INTREPID3_AMODULE":
                    return new IntrepidAIM(msg);
                case "INTREPID3_RMODULE8":
                    return new IntrepidROM8(msg);
                case "INTREPID3_RMODULE16":
                    return new IntrepidROM16(msg);
                case "INTREPID3_PM_LINE":
                    return new IntrepidLinePM(msg);
                case "INTREPID3_MTP_LINE":
                    return new IntrepidLineMTP(msg);
                case "INTREPID3_PM_CS":
                    return new IntrepidSegmentPM(msg);
                case "INTREPID3_MTP_CS":
                    return new IntrepidSegmentMTP(msg);
                case "INTREPID3_ROUT8":
                    return new IntrepidRelay8(msg);
                case "INTREPID3_ROUT16":
                    return new IntrepidRelay16(msg);
                case "INTREPID3_AIN":
                    return new IntrepidInput(msg);
                case "INTREPID3_PM_AUX":
                    return new IntrepidAuxiliary(msg);
                default:
                    throw new InvalidOperationException("Bad tree structure");
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(intrepid3_run.Properties.Resources));
            
            // With no arguments the program returns without starting any forms.
            if (args.GetLength(0) < 1)
            {
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var loggerForm = new DebugForm.DebugForm(new Intrepid3(args[0], createDelegate),
                                                     2240,
                                                     intrepid3_run.Properties.Resources.notifyIcon,
                                                     intrepid3_run.Properties.Resources.LoggerCaption);
            PerformanceFormInst = new PerformanceForm();
            // Showing and then hiding creates the form's window handle, which Invoke needs, while
            // keeping the form out of sight.
            PerformanceFormInst.Show();
            PerformanceFormInst.Hide();
            Application.Run(loggerForm);
        }
    }
}
