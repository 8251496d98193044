/*
 * Entry point: localizes the resource strings, then returns at once if no argument is given.
 * Otherwise it runs a debug window around a Polon handler that takes the first command-line
 * argument as its id.
 */
using System;
using System.Windows.Forms;

namespace QuadeDor
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(QuadeDor.run.Properties.Resources));
            if(args.GetLength(0) < 1)
            {
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new QuadeDor.run.Polon(args[0]), 2242, QuadeDor.run.Properties.Resources.notifyIcon,
                                                    QuadeDor.run.Properties.Resources.LoggerCaption));
        }
    }
}
