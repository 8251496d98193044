/*
 * Starts the driver process. It checks that a first command-line argument is present, fills
 * SprParser's parameter tables, and runs a DebugForm around a Root tree built from that argument.
 * The tree is given createDelegate, which turns a message into a node object chosen by its
 * SourceType string. Without arguments, only an error box is shown and Main returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ITV.LocalizationForm;
using ITV.Misc;
using QuadeDor.lenelog_run;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
    internal static class Program
    {
        /// <summary>
        /// Picks the node class from msg.SourceType, and several source types share one class; for
        /// example, LENELOG_LOGICAL_DEVICE also yields IntrusionZone. Any unlisted type throws
        /// InvalidOperationException, so a new device type needs its own case here.
        /// </summary>
        private static TreeBase createDelegate(Msg msg)
        {
            switch (msg.SourceType)
            {
                case "LENELOG_BADGE_TYPE":
                    return new BadgeType(msg);
                case "LENELOG_PANEL":
                    return new Panel(msg);
                case "LENELOG_ALARM_PANEL":
                    return new AlarmPanel(msg);
                case "LENELOG_ALARM_INPUT":
                    return new AlarmInput(msg);
                case "LENELOG_ALARM_OUTPUT":
                    return new AlarmOutput(msg);
                case "LENELOG_AREA":
                    return new Area(msg);
                case "LENELOG_READER":
                    return new Reader(msg);
                case "LENELOG_READER_INPUT1":
                    // The generic argument picks the configuration object type, and the string is
                    // passed to the constructor as it stands. The four reader input and output
                    // cases differ only in these two values.
                    return new ReaderInput<CfgObjects.LNLReaderInput1>(msg, "LNL_ReaderInput1");
                case "LENELOG_READER_INPUT2":
                    return new ReaderInput<CfgObjects.LNLReaderInput2>(msg, "LNL_ReaderInput2");
                case "LENELOG_READER_OUTPUT1":
                    return new ReaderOutput<CfgObjects.LNLReaderOutput1>(msg, "LNL_ReaderOutput1");
                case "LENELOG_READER_OUTPUT2":
                    return new ReaderOutput<CfgObjects.LNLReaderOutput2>(msg, "LNL_ReaderOutput2");
                case "LENELOG_INTR_AREA":
                    return new IntrusionArea(msg);
                case "LENELOG_INTR_ZONE":
                    return new IntrusionZone(msg);
                case "LENELOG_ONBRELAY":
                    return new OnBoardRelay(msg);
                case "LENELOG_OFFBRELAY":
                    return new OffBoardRelay(msg);
                case "LENELOG_LOGICAL_DEVICE":
                    return new IntrusionZone(msg);
                case "LENELOG_LOGICAL_SUB_DEVICE":
                    return new OnBoardRelay(msg);
                case "LENELOG_ELEVATOR_TERMINAL":
                    return new OffBoardRelay(msg);
                default:
                    throw (new InvalidOperationException("Bad tree structure"));
            }
        }

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // This runs first, so the resource strings read below are already localized when they
            // are used.
            UILocalizer.Get().LocalizeResource(typeof(lenelog_run.Properties.Resources));
            // Only args[0] is used; any further arguments are ignored.
            if (args.GetLength(0) < 1)
                MessageBox.Show(lenelog_run.Properties.Resources.NoParametersError, lenelog_run.Properties.Resources.ErrorCaption,
                    MessageBoxButtons.OK);
            else
            {
                // Each dictionary maps a position index to a parameter name. The name elrevex_id
                // appears in every table set up here.
                SprParser.Init(new Dictionary<int, string>
                {
                    {0, "surname"},
                    {1, "patronymic"},
                    {2, "elrevex_id"}
                }, new Dictionary<int, string>
                {
                    {0, "elrevex_id"}
                }, null);
                SprParser.InitAccessLevelExParams(new Dictionary<int, string>
                {
                    {0, "elrevex_id"},
                    {1, "name"}
                });

                SprParser.InitTimeZoneExParams(new Dictionary<int, string>
                {
                    { 0, "elrevex_id" }
                });
                // Only LENELOG_READER is registered as a reader type, not the reader input or
                // output types that createDelegate handles.
                SprParser.InitReaderTypes(new [] { "LENELOG_READER" });
                // Both WinForms setup calls must come before the first window is created, because
                // SetCompatibleTextRenderingDefault throws if it is called later.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Application.Run blocks until the form closes. The Root node is built here with
                // args[0] and createDelegate.
                Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate), 2400, lenelog_run.Properties.Resources.notifyIcon,
                    lenelog_run.Properties.Resources.LoggerCaption));
            }
        }
    }
}
