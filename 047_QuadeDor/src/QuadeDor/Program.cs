/*
 * Starts the module. It localizes resources, requires a first command-line argument and adds a DLL
 * search directory. It then sets up SprParser's field mappings, user post-parse hook and reader
 * object types, and runs a DebugForm around an IntellectServer built from args[0]. createDelegate
 * is handed to that server as the factory that turns each message into a tree node by its
 * SourceType.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using ITV.LocalizationForm;
using QuadeDor.jalrofen_run;
using QuadeDor.jalrofen_run.IntellectObjects;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
    internal static class Program
    {
        /// <summary>
        /// Picks the node class by exact string match of msg.SourceType against
        /// IntellectConsts.Objects. IntellectConsts.Objects.SERVER, or any other unlisted type,
        /// falls through to the exception.
        /// </summary>
        private static TreeBase createDelegate(ITV.Misc.Msg msg)
        {
            switch (msg.SourceType)
            {
                case IntellectConsts.Objects.TERMINAL:
                    return new IntellectTerminal(msg);

                case IntellectConsts.Objects.ACU:
                    return new IntellectACU(msg);

                case IntellectConsts.Objects.ACU_READER:
                    return new IntellectACUReader(msg);

                case IntellectConsts.Objects.ACU_DOOR:
                    return new IntellectACUDoor(msg);

                case IntellectConsts.Objects.ACU_ZONE:
                    return new IntellectACUZone(msg);

                case IntellectConsts.Objects.ACU_PART:
                    return new IntellectACUPartition(msg);

                case IntellectConsts.Objects.ACU_INPUT:
                    return new IntellectACUInput(msg);

                case IntellectConsts.Objects.ACU_PGM:
                    return new IntellectACUPGM(msg);
            }

            throw new InvalidOperationException("Bad tree structure");
        }

        [STAThread]
        private static void Main(string[] args)
        {
            UILocalizer.Get().LocalizeResource(typeof(jalrofen_run.Properties.Resources));

            // args[0] is read when the server is built below, so without arguments Main shows the
            // error and returns before any other setup.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(jalrofen_run.Properties.Resources.NoParametersError,
                    jalrofen_run.Properties.Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            // A failure here is only traced; startup continues either way.
            if (!DLLHelper.AddDllRelativeDirectory("JalrofenACS"))
            {
                Trace.WriteLine("jalrofen: Unable to set DLL directory!");
            }
            else
            {
                Trace.WriteLine("jalrofen: Success set DLL directory!");
            }

            // These settings must be made before Application.Run creates the first window.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Fields 0 to 3 are mapped by index, and the list gives the field names to parse.
            // JALROFEN_USER_PRMS and JALROFEN_GUID must match the keys used elsewhere in the module.
            SprParser.Init(new Dictionary<int, string>()
            {
                { 0, "surname" },
                { 1, "patronymic" },
                { 2, IntellectConsts.Params.JALROFEN_USER_PRMS },
                { 3, IntellectConsts.Params.JALROFEN_GUID },
            },
            null,
            new List<string>()
            {
                "surname",
                "patronymic",
                IntellectConsts.Params.JALROFEN_FINGERPRINTS,
                IntellectConsts.Params.JALROFEN_FACES,
                IntellectConsts.Params.JALROFEN_FACES_PRO,
                IntellectConsts.Params.JALROFEN_GUID,
                IntellectConsts.Params.JALROFEN_USER_PRMS,
            }
            );

            SprParser.InitUserPostParseFunc(User.JalrofenPostParseFunc);

            // Only terminal and ACU door objects are registered as reader types; the other ACU
            // object types are left out.
            SprParser.InitReaderTypes(new string[] {
                IntellectConsts.Objects.TERMINAL,
                IntellectConsts.Objects.ACU_DOOR});

            // Application.Run blocks until the form closes, so Main returns only then.
            Application.Run(new DebugForm.DebugForm(
                new IntellectServer(args[0], createDelegate),
                2371,
                jalrofen_run.Properties.Resources.notifyIcon,
                jalrofen_run.Properties.Resources.LoggerCaption));
        }
    }
}
