/*
 * Starts the Torbenia driver under a debug window: it localizes the resources, requires a first
 * argument, sets up logging, then runs DebugForm around a TorbeniaRoot until the window closes.
 * createChild is handed to TorbeniaRoot and turns an incoming message into the node class named by
 * its SourceType. Unhandled exceptions in the application domain are shown and logged by a handler
 * that is attached only while Main runs the form.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using ITV.LocalizationForm;
using QuadeDor.torbenia_run.TorbeniaDevices;
using QuadeDor.torbenia_run.Properties;
using QuadeDor.torbenia_run.Utils;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
    static class Program
    {
        /// <summary>
        /// Unknown SourceType values are logged and give null rather than an exception;
        /// TORBENIA_PANEL and TORBENIA_RULE are accepted here although
        /// TorbeniaToIntellectObjectConverter yields neither of them.
        /// </summary>
        static TreeBase createChild(ITV.Misc.Msg msg)
        {
            switch (msg.SourceType)
            {
				case "TORBENIA_PANEL"	 :	return new TorbeniaPanel			(msg);
                case "TORBENIA_DEVICE"	 :	return new TorbeniaDevice			(msg);
			    case "TORBENIA_BIN_INPUT" :	return new TorbeniaBinaryInput	(msg);
			    case "TORBENIA_BIN_OUTPUT":	return new TorbeniaBinaryOutput	(msg);
                case "TORBENIA_BIN_VALUE" :	return new TorbeniaBinaryValue	(msg);
                case "TORBENIA_AN_VALUE"	 :	return new TorbeniaAnalogValue	(msg);
                case "TORBENIA_INT_VALUE" :	return new TorbeniaIntegerValue	(msg);
                case "TORBENIA_PROGRAM"	 :	return new TorbeniaProgram		(msg);
			    case "TORBENIA_RULE"		 :	return new TorbeniaRule			(msg);
                default: Log.Error("Unsupported type: {0}", msg.SourceType); return null;
            }
        }

        [STAThread]
        static void Main(String[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(Resources));

            // The first argument is passed to TorbeniaRoot as its identifier. Without it the
            // program stops before logging is set up.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NeedArgsWindowErrorText);
                return;
            }

            if (!Log.TryInit(typeof (Program)))
            {
                // On failure the message names Log.ConfigFileName.
                MessageBox.Show(string.Format(Resources.LogInitFailText, Log.ConfigFileName));
                return;
            }
            
            AppDomain.CurrentDomain.UnhandledException += currentDomain_UnhandledException;

            // Both calls come before any window is created; SetCompatibleTextRenderingDefault
            // throws if a window already exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // The third argument to TorbeniaRoot is true. The debug window owns the message
                // loop until it closes.
                Application.Run(new DebugForm.DebugForm(new TorbeniaRoot(args[0], createChild, true), new ResourceWrapper()));
            }
            catch (Exception e)
            {
                Log.Fatal(e.ToString());
                MessageBox.Show(Resources.GlobalExceptionErrorText + "" + e);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= currentDomain_UnhandledException;
            }
        }

        /// <summary>
        /// The message box is modal, so the log entry is written only after the user closes it.
        /// </summary>
        static void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs eventArgs)
        {
            MessageBox.Show(Resources.UnhandledException);
            Log.Error("Unhandled exception for object {0}", eventArgs.ExceptionObject);
        }

    }
}
