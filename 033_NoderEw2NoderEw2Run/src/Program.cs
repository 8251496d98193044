/*
 * Starts the driver. Main sets up log4net's basic configuration and runs a DebugForm around a
 * NoderEw2Handler whose id is the first command-line argument. The handler passes each incoming
 * message to a NoderEw2System and stops that system on Release.
 */
namespace NoderEw2.NoderEw2Run
{
    using System;
    using System.Windows.Forms;
    using ITV.Misc;
    using log4net;
    using NoderEw2.NoderEw2Run.Objects;
    using SharpHandlers;
    using SharpUtils;

    internal static class Program
    {
        internal static readonly ILog Log = LogManager.GetLogger(typeof(Program));

        [STAThread]
        private static void Main(string[] args)
        {
            log4net.Config.BasicConfigurator.Configure();
            // args[0] is required, and with no arguments this line throws before any form appears.
            Application.Run(new DebugForm.DebugForm(new NoderEw2Handler(args[0]), 2363, null, "NoderEw2 " + args[0]));
        }
    }

    /// <summary>The host handler: every message goes to the system's queue; Release stops its thread.</summary>
    internal class NoderEw2Handler : IntellectMessageHandler
    {
        private readonly NoderEw2System _system;

        internal NoderEw2Handler(string id) : base(id)
        {
            SprParser.Init();
            SprParser.InitReaderTypes("NODER_EW2_READER");
            _system = new NoderEw2System(id, this);
        }

        public override void OnMessage(ref Msg msg) => _system.OnMessage(msg);

        public override void Release() => _system.Stop();
    }
}
