/*
 * Starts the application: localizes the resources, requires at least one command-line argument,
 * then starts logging with that argument in the prefix. It then configures SprParser with a fixed
 * index-to-field-name table and one reader type, and runs a DebugForm around a Root. That Root is
 * built from the first argument and createDelegate, which turns a message into a tree node by its
 * source type.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using ITV.LocalizationForm;
using lorvevia.run.Intellect.Objects;
using lorvevia.run.Properties;
using SharpHandlers;
using SharpUtils;

namespace lorvevia.run
{
   internal static class Program
    {
        #region Private Methods

        /// <summary>
        /// Maps each known SourceType to its node class; any other value throws
        /// InvalidOperationException, so a new object type needs its own case here.
        /// </summary>
        private static TreeBase createDelegate(ITV.Misc.Msg msg)
        {
            switch (msg.SourceType)
            {
                case "LORVEVIA_KEY":         return new Key(msg);
                case "LORVEVIA_BLOCK":       return new Block(msg);
                case "LORVEVIA_PLACE":       return new Place(msg);
                default:
                    throw new InvalidOperationException("Bad tree structure");
            }
        }
        #endregion

        #region General Methods

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // заменяем ресурсы  на актуальный язык
            UILocalizer.Get().LocalizeResource(typeof(Resources));

            // For this one-dimensional array GetLength(0) equals Length; with no arguments the
            // method returns before logging or any form starts.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NoParametersError,
                                Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            // Logging starts only after the argument check, so the prefix always holds a real
            // first argument, e.g. "LORVEVIA 1 | ".
            CSharpRunUtils.Logging.Init(string.Format("LORVEVIA {0} | ", args[0]), typeof(Program));
            CSharpRunUtils.Logging.IsEnable = true;

            // Инициализация объекта класса SprParser.
            SprParser.Init(new System.Collections.Generic.Dictionary<int, string>
                {
                    {0, "lorvevia_max_login"},
                    {1, "lorvevia_max_pickup"},
                    {2, "visit_reg"},
                    {3, "surname"},
                    {4, "patronymic"},
                    {5, "phone"},
                    {6, "teleph_work"},
                    {7, "email"},
                    {8, "lorvevia_company"},
                    {9, "lorvevia_division"},
                    {10, "lorvevia_any_info"}
                }, null, null);
            // "LORVEVIA_KEY" is the same source type that createDelegate turns into a Key node.
            SprParser.InitReaderTypes(new[] { "LORVEVIA_KEY" });

            // Отрисовка интерфейса
            Application.EnableVisualStyles();
            // WinForms requires this call before the first window is created, so it must stay
            // ahead of Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate), 2380, Resources.notifyIcon, Resources.LoggerCaption));
        }

        #endregion
    }
}
