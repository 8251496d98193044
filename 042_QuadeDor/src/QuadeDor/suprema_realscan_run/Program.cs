/*
 * Starts the Windows Forms host. It localizes resource strings, requires at least one command-line
 * argument, then runs a DebugForm around a SupremaRealscan built from args[0]. Exceptions raised
 * during startup or the message loop are shown in a message box.
 */
using System;
using System.Windows.Forms;

using ITV.LocalizationForm;
using DebugForm;

namespace QuadeDor.suprema_realscan_run
{
    static class Program
    {
        /// <summary>
        /// The main form of the application.
        /// </summary>
        internal static Form MainForm { get; private set; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Runs first, so every later resource read uses localized text.
                UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));

                // With no arguments, an error box is shown and Main returns without creating any
                // form.
                if (args.GetLength(0) < 1)
                {
                    MessageBox.Show(
                        Properties.Resources.NoParametersError,
                        Properties.Resources.ErrorCaption,
                        MessageBoxButtons.OK);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new DebugForm.DebugForm(
                    new IntellectObjects.SupremaRealscan(args[0],
                        msg =>
                        {
                            // Any call of this callback raises an InvalidOperationException.
                            throw new InvalidOperationException("Bad tree structure");
                        }),
                        IntellectConsts.Consts.PORT,
                        Properties.Resources.notifyIcon,
                        Properties.Resources.LoggerCaption));
            }
            catch(Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

    }
}
