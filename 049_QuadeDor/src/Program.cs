/*
 * Starts the module and supplies shared helpers for the JSON classes and for message handling.
 * Main localizes resources and stops when no argument is given. It then registers the extended
 * user parameter names and reader types with SprParser and runs a DebugForm around an AbcRoot
 * built from the first argument. Utils classifies incoming JSON by prefix, cleans text, splits
 * card numbers and maps state keys to event names. CoreSenderSingleton keeps the sender that
 * outgoing messages go through once Init has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DebugForm;
using SharpHandlers;
using SharpUtils;


namespace QuadeDor
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(xabc_run.Properties.Resources));
            // args[0] is needed to build AbcRoot below, so the process exits here, before any UI
            // starts, when no argument is given.
            if (args.GetLength(0) < 1)
                return;
            // Index-to-name table for the extended user parameters; "surname" and "patronymic"
            // match the keys JPerson reads from ExtendedParams.
            Dictionary<int, string> extParams = new Dictionary<int, string>
            {
                {0, "external_id"},
                {1, "parent_id"},
                {2, "surname"},
                {3, "patronymic"}
            };
            SprParser.Init(extParams, extParams, null);
            SprParser.InitReaderTypes("XABC_ABC_ARC10_RDR", "XABC_ABC_ARC20_RDR", "XABC_ABC_ARC30_RDR",
                "XABC_ABCE_ARC10_RDR", "XABC_ABCE_ARC20_RDR", "XABC_ABCE_ARC30_RDR",
                "XABC_VNCE_RCP10_RDR", "XABC_VNCE_RCP20_RDR", "XABC_VNCE_RCP30_RDR", "XABC_VNCE_RKB_PROX",
                "XABC_VNCE_T_AP_RDR", "XABC_ANCE_RDR", "XABC_ANCG_RDR", "XABC_ANCL_AP_RDR",
                "XABC_ABCG_ARC10_RDR", "XABC_ABCG_ARC20_RDR", "XABC_ABCG_ARC30_RDR", "XABC_ABCG_T_AP_RDR", "XABC_ABCG_AP_RDR");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DebugForm.DebugForm(new AbcRoot(args[0]), 2260, xabc_run.Properties.Resources.notifyIcon, xabc_run.Properties.Resources.LoggerCaption));
        }
    }

    abstract class Utils
    {
        /// <summary>
        /// Removes every forbidden character by building a regex alternation of them; for example,
        /// characters a and b give the pattern "a|b". The regex runs only after IndexOfAny has
        /// found one, so text without forbidden characters is returned as is. For the same reason,
        /// Aggregate, which throws on an empty sequence, is reached only with a non-empty set.
        /// </summary>
        internal static string FixParam(string param)
        {
            return param.IndexOfAny(ITV.Misc.Msg.FORBIDDEN_CHARACTERS) >= 0
                ? Regex.Replace(param, ITV.Misc.Msg.FORBIDDEN_CHARACTERS.Select(x => x.ToString()).Aggregate((x, y) => x + "|" + y), "")
                : param;
        }

        internal static string GetModuleVersion()
        {
            return "Build 1.9.11.0";
        }

        /// <summary>
        /// IsStatelist and IsState differ only in the character after "Hardware": an array of
        /// devices versus a single device object. The match is an exact prefix, so any whitespace
        /// inside the JSON head makes both return false.
        /// </summary>
        internal static bool IsStatelist(ref string source)
        {
            return source.StartsWith("{\"HardwaresStat\":{\"Hardware\":[");
        }

        internal static bool IsEvent(ref string source)
        {
            return source.StartsWith("{\"Event\":{");
        }

        internal static bool IsState(ref string source)
        {
            return source.StartsWith("{\"HardwaresStat\":{\"Hardware\":{");
        }

        /// <summary>
        /// Parses the card as an unsigned decimal number, then sends its low 16 bits as card and
        /// the next 16 bits as facility_code. Example: "65537" is 0x00010001, which gives card 1
        /// and facility 1. The unchecked cast keeps values above int.MaxValue, and the mask after
        /// the shift clears the sign bits that &gt;&gt; copies in for them. Non-numeric text makes
        /// uint.Parse throw.
        /// </summary>
        internal static void InjectCardParams(string card, ITV.Misc.Msg message)
        {
            if (card != null && !string.IsNullOrEmpty(card))
            {
                var hexMarkedCard = unchecked((int)uint.Parse(card));
                message.SetParamInt("card", hexMarkedCard & 0xFFFF);
                message.SetParamInt("facility_code", (hexMarkedCard >> 16) & 0xFFFF);
            }
        }

        /// <summary>
        /// Turns a key of the FIELD_VALUE form built by JHardwareStat into an event name; a key
        /// with no entry, such as "AC_NORM", is returned unchanged.
        /// </summary>
        internal static string GetStateChangeEvent(string changedState)
        {
            switch (changedState)
            {
                case "TAMPER_NORM":
                    return "TAMPER_GUARD";
                case "MODE_WORK":
                    return "WORK_MODE";
                case "MODE_PROGRAM":
                    return "PROGRAMM_MODE";
                case "FIREUNLOCK_TRUE":
                    return "FIRE_ALARM_ON";
                case "FIREZONE_NORM":
                    return "FS_ZONE_NORM";
                case "FIREZONE_ALARM":
                    return "FS_ZONE_ALARM";
                case "DOOR_CLOSED":
                    return "DOOR_FORCED_NORM";
                case "DOOR_FORCED":
                    return "DOOR_FORCED_ALARM";
                case "DOOR_LEAVED":
                    return "PASSAGE_ERROR";
                case "ACTIVATED_FALSE":
                    return "RELAY_OFF";
                case "ACTIVATED_TRUE":
                    return "RELAY_ON";
                case "CONNECT_OFFLINE":
                    return "LOST_CONNECT";
                case "CONNECT_ONLINE":
                    return "SET_CONNECT";
                case "CONNECT_UNSTABLE":
                    return "UNSTABLE_CONNECT";
                case "LIFTMODE_CLOSE":
                    return "LIFT_SET_CLOSE";
                case "LIFTMODE_DUTY":
                    return "LIFT_SET_DUTY";
                case "LIFTMODE_OPEN":
                    return "LIFT_SET_OPEN";
                case "ONGUARD_FALSE":
                    return "ZONE_OFFGUARD";
                case "ONGUARD_TRUE":
                    return "ZONE_GUARD";
                case "READERMODE_CLOSE":
                    return "READER_SET_CLOSE";
                case "READERMODE_DUTY":
                    return "READER_SET_DUTY";
                case "READERMODE_OPEN":
                    return "READER_SET_OPEN";
                case "STATE_ALARM":
                    return "ZONE_ALARM";
                case "STATE_DISRUPTED":
                    return "ZONE_DISRUPT";
                case "STATE_NORM":
                    return "ZONE_CORRECT";
                case "STATE_NOTREADY":
                    return "ZONE_NOT_READY";
                case "STATE_READY":
                    return "ZONE_READY";
                case "STATE_SHORTED":
                    return "ZONE_SHORT_SC";
                default:
                    return changedState;
            }
        }
    }
    public static class DictionaryExtension
    {
        /// <summary>
        /// Returns def when the dictionary is null or lacks the key, so callers such as JPersonCard
        /// can look up values without checking for either case.
        /// </summary>
        public static TValue GetValueWithDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue def)
        {
            if (dict == null)
                return def;

            TValue val;
            if (!dict.TryGetValue(key, out val))
                return def;

            return val;
        }
    }

    /// <summary>
    /// Static holder for one sender and for the root's type and id. Init must run first; until then
    /// both send methods silently do nothing, and a later Init replaces all three values.
    /// </summary>
    internal static class CoreSenderSingleton
    {
        private static string _rootId;
        private static string _rootType;
        private static IMessageSender _sender;

        internal static void Init(IMessageSender sender, string rootType, string rootId)
        {
            _sender = sender;
            _rootId = rootId;
            _rootType = rootType;
        }

        internal static void SendRootToCore(string action, string param0 = "")
        {
            if (_sender != null)
            {
                ITV.Misc.Msg rootOkMessage = new ITV.Misc.Msg(_rootType, _rootId, action, string.Empty);
                // param0 is attached only when it contains visible text; an empty or
                // whitespace-only value is treated as absent.
                if (!string.IsNullOrWhiteSpace(param0))
                    rootOkMessage.SetParam("param0", param0);

                _sender.SendMsg(ref rootOkMessage);
            }
        }

        internal static void SendToCore(ITV.Misc.Msg message)
        {
            if (_sender != null)
                _sender.SendMsg(ref message);
        }
    }
}
