/*
 * Starts the driver host. With at least one command-line argument it builds a PCSCDriver whose id
 * is the first argument and runs it inside a DebugForm window; otherwise it shows an error box and
 * exits. createDelegate is given to the driver as its child factory and maps a creation message to
 * a node by its source type.
 */
using System;
using System.Windows.Forms;

using DebugForm;

using SharpUtils;

using QuadeDor.run.Properties;


namespace QuadeDor
{
    static class Program
    {
        internal static TreeBase createDelegate(ITV.Misc.Msg msg)
        {
            string stype = msg.SourceType;
            switch (stype)
            {
                // Matches the type string PCSCDriver puts in its reader creation messages.
                case "PCSC_READER":
                    return new PCSCReader(msg);
            }

            throw new InvalidOperationException("Bad tree structure");
        }


        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NoParametersError,
                                Resources.ErrorCaption,
                                MessageBoxButtons.OK);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new PCSCDriver(args[0], createDelegate),
                                                    2324, Resources.notifyIcon, Resources.LoggerCaption));
        }
    } // class Program
} // namespace QuadeDor
