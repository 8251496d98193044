/*
 * Entry point. It localizes the resources and requires the object id as the first argument,
 * showing an error if it is missing. It then runs the debug form around a new Intrepid2 for that
 * id.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using QuadeDor.run.Properties;
using SharpHandlers;
using ITV.LocalizationForm;

namespace QuadeDor
{
    /// <summary>
    /// Стартовый класс DLL.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Начальная точка программы.
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        static void Main(string[] args)
        {
            // Включение локализации
            UILocalizer.Get().LocalizeResource(typeof(global::QuadeDor.run.Properties.Resources));

            // Проверка наличия входного параметра(обязательно имя logEx объекта)
            if (args.GetLength(0) < 1)
            {
                // Localization runs first, so this message uses the localized texts.
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new QuadeDor.run.Intrepid2(args[0]), 2229, Resources.notifyIcon, Resources.LoggerCaption));
        }
    }
}
