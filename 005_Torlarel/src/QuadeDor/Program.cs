/*
 * Starts the process in this order: it localizes the resources and requires a route argument. It
 * then restricts native DLL loading to System32 plus two subfolders next to the executable and
 * configures SprParser's biometric and reader types. Finally it runs a DebugForm around a Root
 * node, and Root receives createDelegate, which maps each incoming message's SourceType to the
 * tree node class that handles it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using ITV.LocalizationForm;
using QuadeDor.dorranor_run.Properties;
using SharpUtils;

namespace QuadeDor
{
    static class Program
    {
        /// <summary>
        /// Several source types share one class: both palm scanner types use PalmScanner, and the
        /// reader and mini ProxE types use ProxEReader. The Quasar, UniPass PRO and PalmJet
        /// variants each share one class as well. Any SourceType not listed throws
        /// InvalidOperationException rather than returning null.
        /// </summary>
        private static TreeBase createDelegate(ITV.Misc.Msg msg)
        {
            switch (msg.SourceType)
            {
            case "DORRANOR_PALM_SCANNER":
                return new PalmScanner(msg);
            case "DORRANOR_AIR_PALM":
                return new PalmScanner(msg);
            case "DORRANOR_UNIPASS":
                return new UniPass(msg);
            case "DORRANOR_UNIPASS_INPUT":
                return new UniPassInput(msg);
            case "DORRANOR_UNIPASS_OUTPUT":
                return new UniPassOutput(msg);
            case "DORRANOR_UNIPASS_RELAY":
                return new UniPassRelay(msg);
            case "DORRANOR_WTC":
                return new WTC(msg);
            case "DORRANOR_BS4":
                return new BS4(msg);
            case "DORRANOR_BS4_RELAY":
                return new BS4Relay(msg);
            case "DORRANOR_BS5M":
                return new BS5M(msg);
            case "DORRANOR_BS5M_RELAY":
                return new BS5MRelay(msg);
            case "DORRANOR_PROXE":
                return new ProxE(msg);
            case "DORRANOR_PROXE_RELAY":
                return new ProxERelay(msg);
            case "DORRANOR_PROXE_READER":
                return new ProxEReader(msg);
            case "DORRANOR_PROXE_MINI":
                return new ProxEReader(msg);
            case "DORRANOR_QUASAR":
                return new Quasar(msg);
            case "DORRANOR_QUASAR_7":
                return new Quasar(msg);
            case "DORRANOR_UNIPASS_PRO":
                return new UnipassPro(msg);
            case "DORRANOR_PALM_JET":
                return new PalmJet(msg);
            case "DORRANOR_UNIPASS_PRO_2":
                return new UnipassPro(msg);
            case "DORRANOR_PALM_JET_2":
                return new PalmJet(msg);
            case "DORRANOR_KEYPASS":
                return new Keypass(msg);
	    case "DORRANOR_OSDP":
		return new OsdpReader(msg);
            }

            throw new InvalidOperationException("Bad tree structure");
        }

        /// <summary>
        ///  Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Use UILocalizer to replace __DEFAULT_LCID__, __DEFAULT_LANGUAGE_CODE__ with current localization
            UILocalizer localizer = UILocalizer.Get();
            // Runs before the argument check, so the error MessageBox below already shows
            // localized strings.
            localizer.LocalizeResource(typeof(Resources));

            // Minimal start info is the route in which this tree going. So, check if it exists
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(
                    Resources.NoParametersError,
                    Resources.ErrorCaption,
                    MessageBoxButtons.OK
                );
                return;
            }

            var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var torlarelLibs = Path.Combine(currentDir, "TorlarelLibs");
            var pvscrLibs = Path.Combine(currentDir, "PVSCRLibs");

            // With these flags the default search covers System32 and the directories registered
            // through AddDllDirectory, so native libraries placed in TorlarelLibs and PVSCRLibs
            // can be resolved.
            const UInt32 LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800;
            const UInt32 LOAD_LIBRARY_SEARCH_USER_DIRS = 0x00000400;

            bool success = Kernel32.SetDefaultDllDirectories((int)(LOAD_LIBRARY_SEARCH_SYSTEM32 | LOAD_LIBRARY_SEARCH_USER_DIRS));
            IntPtr result1 = Kernel32.AddDllDirectory(torlarelLibs);
            IntPtr result2 = Kernel32.AddDllDirectory(pvscrLibs);

            // A failed registration is only traced, and startup continues.
            if (result1 == IntPtr.Zero || result2 == IntPtr.Zero)
            {
                Trace.WriteLine("dorranor: unable to add DLL directory!");
            }

            // Maps indices 0, 1 and 2 to surname, patronymic and torlarel2_fingerprint; the
            // separate list passed as the third argument also includes palm_veins and
            // torlarel_face.
            Dictionary<int, string> biometricTypes = new Dictionary<int, string> { { 0, "surname" }, { 1, "patronymic" }, { 2, "torlarel2_fingerprint" } };
            List<string> tracesBiometricTypes = new List<string> { "palm_veins", "torlarel2_fingerprint", "torlarel_face", "surname", "patronymic" };
            SprParser.Init(biometricTypes, null, tracesBiometricTypes);
            // The relay, input, output and palm scanner source types handled by createDelegate are
            // not in this list; only the types named here are registered as reader types.
            SprParser.InitReaderTypes(new string[]
            {
                "DORRANOR_UNIPASS", "DORRANOR_WTC", "DORRANOR_BS4", "DORRANOR_BS5M", "DORRANOR_PROXE",
                "DORRANOR_PROXE_MINI", "DORRANOR_PROXE_READER", "DORRANOR_QUASAR", "DORRANOR_QUASAR_7",
                "DORRANOR_UNIPASS_PRO", "DORRANOR_PALM_JET", "DORRANOR_UNIPASS_PRO_2", "DORRANOR_PALM_JET_2", "DORRANOR_KEYPASS", "DORRANOR_OSDP"
            });
            // Both calls must come before the first form is created, since
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // args[0] becomes the Root identifier, and any further arguments are ignored.
            Application.Run(new DebugForm.DebugForm(new Root(args[0],
                createDelegate), 2313, Resources.TorlaRelIcon, Resources.LoggerCaption));
        }
    }
}
