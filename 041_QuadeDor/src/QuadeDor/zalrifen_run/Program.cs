/*
 * Starts the Zalrifen module as a Windows Forms process. It localizes the resources and requires
 * at least one command-line argument, which tags every log line and is given to the root object.
 * It then registers with SprParser the user parameters it should treat as dynamic, each under a
 * numeric index. Finally it runs a DebugForm around a ZalrifenIntellectObject, which is built with
 * treeFactory as its constructor for child objects.
 */
using System;
using CSharpRunUtils;
using System.Collections.Generic;
using System.Windows.Forms;
using SharpUtils;
using System.Configuration;
using ITV.LocalizationForm;
using QuadeDor.zalrifen_run.Utils;
using ITV.Misc;
using DebugForm;
using SharpHandlers;
using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run {
    static class Program {

        // 루트로부터 연결되는 객체들 생성기
        private static TreeBase treeFactory(Msg msg) {
            // Chooses the child class by msg.SourceType, passing the same message to each
            // constructor. Any other type, including Suprema.OBJ_ZALRIFEN, throws
            // InvalidOperationException instead of returning null.
            switch (msg.SourceType) {
                case Suprema.OBJ_HOST:
                    return new HostIntellectObject(msg);
                case Suprema.OBJ_READER:
                    return new ReaderIntellectObject(msg);
                case Suprema.OBJ_SLAVE:
                    return new SlaveIntellectObject(msg);
                case Suprema.OBJ_DOOR:
                    return new DoorIntellectObject(msg);
                case Suprema.OBJ_LOCK_UNLOCK_ZONE:
                    return new LockUnlockZone(msg);
                default:
                    throw new InvalidOperationException("Bad tree structure");
            }
        }

        internal static bool UseExternalId
        {
            get
            {
                // The setting is read from application configuration on every access and never
                // cached.
                string value = ConfigurationManager.AppSettings["UseExternalId"];
                // Only the exact strings "true" and "1" enable the setting. "True", "yes", an
                // empty value or a missing key (null) all give false.
                return value == "true" || value == "1";
            }
        }

        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            UILocalizer.Get().LocalizeResource(typeof(global::QuadeDor.zalrifen_run.Properties.Resources));
            // Without a first argument, args[0] below would throw. Instead the user sees a
            // localized error box and the process exits before logging starts.
            if (args.GetLength(0) < 1) {
                MessageBox.Show(Properties.Resources.NoParametersError,
                    Properties.Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Logging.Init(String.Format(@"ZALRIFEN {0} | ", args[0]), typeof(Program));

            // The keys run from 0 to 14 without gaps. Indices 2 to 13 hold user-parameter names
            // from Suprema, and indices 0, 1 and 14 are literal names.
            Dictionary<int, String> dynamicParams = new Dictionary<int, String>
            {
                { 0, "surname" },
                { 1, "patronymic" },
                { 2, Suprema.PRM_SUPREMA_FINGERPRINTS },
                { 3, Suprema.PRM_SUPREMA_SECURITY_LEVEL },
                { 4, Suprema.PRM_ZALRIFEN_ID_AUTH_MODE },
                { 5, Suprema.PRM_ZALRIFEN_CARD_AUTH_MODE },
                { 6, Suprema.PRM_ZALRIFEN_FINGER_AUTH_MODE },
                { 7, Suprema.PRM_ZALRIFEN_FACES },
                { 8, Suprema.PRM_ZALRIFEN_OPERATOR_LEVEL },
                { 9, Suprema.PRM_ZALRIFEN_EX_FACE_AUTH_MODE },
                { 10, Suprema.PRM_ZALRIFEN_EX_FINGER_AUTH_MODE },
                { 11, Suprema.PRM_ZALRIFEN_EX_CARD_AUTH_MODE },
                { 12, Suprema.PRM_ZALRIFEN_EX_ID_AUTH_MODE },
                { 13, Suprema.PRM_ZALRIFEN_QR_CODE },
                { 14, "external_id" }
            };

            SprParser.Init(dynamicParams, null, null);

            // OBJ_DOOR is the only object type registered here as a reader type.
            SprParser.InitReaderTypes(new string[] { Suprema.OBJ_DOOR });

            ZalrifenIntellectObject intellectObject = new ZalrifenIntellectObject(args[0], new CreateChildDelegate(treeFactory));

            // Application.Run blocks until the DebugForm closes. Suprema.PORT, the tray icon and
            // the logger caption are handed to the form unchanged.
            Application.Run(new DebugForm.DebugForm(intellectObject, Suprema.PORT, Properties.Resources.notifyIcon, Properties.Resources.LoggerCaption));
        }
    }
}
