/*
 * Starts the driver process. It requires at least one argument and passes the first one to the
 * Root it builds, registers the person fields for the parser, and runs a debug form that hosts
 * that Root on a fixed port. CreateChild is the Root's node factory, mapping an INIT's source type
 * to a node class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ITV.Misc;
using QuadeDor.Objects;
using QuadeDor.run.Properties;
using SharpUtils;

namespace QuadeDor.run
{
    internal static class Program
    {
        internal const ushort PORT = 2327;

        /// <summary>Builds the tree node for a core INIT; an unknown type is left unhandled.</summary>
        internal static TreeBase CreateChild(Msg msg)
        {
            // Server, port, subdevice and binary input and output use the generic node typed by
            // their row class, while the other three types have classes of their own.
            switch (msg.SourceType)
            {
                case Notices.Objects.PASSAGEWAY: return new PassageWay(msg);
                case Notices.Objects.SUBSTAT: return new Substat(msg);
                case Notices.Objects.REGUNIT: return new RegUnit(msg);
                case Notices.Objects.SERVER: return new SymelorAPITreeBase<DBObjects.Frontserver>(msg);
                case Notices.Objects.PORT: return new SymelorAPITreeBase<DBObjects.Port>(msg);
                case Notices.Objects.SUBDEVICE: return new SymelorAPITreeBase<DBObjects.SubDevice>(msg);
                case Notices.Objects.BININPUT: return new SymelorAPITreeBase<DBObjects.BinInput>(msg);
                case Notices.Objects.BINOUTPUT: return new SymelorAPITreeBase<DBObjects.BinOutput>(msg);
                // Any other source type gets null rather than an exception.
                default: return null;
            }
        }

        /// <summary>Person fields kept from the core's accounts: the import matches and updates by them.</summary>
        internal static void InitParser()
        {
            SprParser.Init(new Dictionary<int, string> { { 0, "surname" }, { 1, "patronymic" }, { 2, "guid" }, { 3, "auto_number" }, { 4, "external_id" } });
        }

        [STAThread]
        private static void Main(string[] args)
        {
            // Without an argument it shows the error box and returns before any setup.
            if (args.Length < 1)
            {
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }
            // The parser is initialized before the form and the tree are built.
            InitParser();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Application.Run blocks until the form closes.
            Application.Run(new DebugForm.DebugForm(new Root(args[0], CreateChild), PORT, Resources.notifyIcon, Resources.LoggerCaption));
        }
    }
}
