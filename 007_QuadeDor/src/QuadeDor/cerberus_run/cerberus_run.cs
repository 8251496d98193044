/*
 * Starts a Windows Forms debug window for a device tree and supplies the lookup tables that tree
 * needs. Main loads localized resources and requires one command-line argument. It then sets up
 * logging and App with a DevicesFactory and shows a DebugForm built from App.Inst and a
 * ResourceWrapper. DevicesFactory turns object-type strings from Consts.Objects into instances of
 * four device classes and returns null for any other string. ConstCerberus turns protocol statuses
 * and modes into the event and state names declared in Consts, and Extensions writes and reads
 * big-endian integers in byte lists.
 */
namespace QuadeDor.cerberus_run
{
    using CSharpRunUtils;
    using DebugForm;
    using CSharpRunUtils.IntellectTree;
    using QuadeDor.cerberus_run;
    using QuadeDor.cerberus_run.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Passed to App.Init in Main, so every type string the intellect tree asks to build passes
    /// through Create.
    /// </summary>
    internal class DevicesFactory : IIntellectObjectFactory
    {
        /// <summary>
        /// Compares the type string exactly and case-sensitively with the Consts.Objects values,
        /// and each call returns a new instance. Several types share one class: CERBERUS_POWER,
        /// CERBERUS_IOS, CERBERUS_EXT_PORT and CERBERUS_LINE get DeviceLevel1, the names ending in
        /// _I or _O get DeviceLevel3, and the other listed types get DeviceLevel2.
        /// </summary>
        public IntellectObject Create(string type)
        {
            switch (type)
            {
                // The root CERBERUS type is the only one that gets the Cerberus class.
                case Consts.Objects.CERBERUS:
                    return new Devices.Cerberus();
                case Consts.Objects.CERBERUS_POWER:
                    return new Devices.DeviceLevel1();
                case Consts.Objects.CERBERUS_MAIN_POWER:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_RSRV_POWER:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_BATTERY:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_IOS:
                    return new Devices.DeviceLevel1();
                case Consts.Objects.CERBERUS_IO_NAC:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_IO:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_EXT_PORT:
                    return new Devices.DeviceLevel1();
                case Consts.Objects.CERBERUS_EXT_DEVICE:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_LINE:
                    return new Devices.DeviceLevel1();
                case Consts.Objects.CERBERUS_FDT:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_FDO:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_FDM:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_FDCI_2:
                    return new Devices.DeviceLevel2();
                // FDCI_2 itself gets DeviceLevel2 while its _I variant gets DeviceLevel3; FDCIO_2
                // splits the same way for its _I and _O variants.
                case Consts.Objects.CERBERUS_FDCI_2_I:
                    return new Devices.DeviceLevel3();
                case Consts.Objects.CERBERUS_FDCIO_2:
                    return new Devices.DeviceLevel2();
                case Consts.Objects.CERBERUS_FDCIO_2_I:
                    return new Devices.DeviceLevel3();
                case Consts.Objects.CERBERUS_FDCIO_2_O:
                    return new Devices.DeviceLevel3();
                case Consts.Objects.CERBERUS_FDCL:
                    return new Devices.DeviceLevel2();
                // Any unlisted string lands here, and so does a null string, because no case
                // matches null; callers must handle the null result.
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Carries the port, icon and logger caption from the localized resources into the
    /// StartupParameters base, which Main hands to the DebugForm.
    /// </summary>
    public class ResourceWrapper : StartupParameters
    {
        /// <summary>
        /// ushort.Parse throws when the Port resource is not a whole number from 0 to 65535;
        /// "70000", for example, overflows, so construction fails. LocalResources.Init must already
        /// have run, which Main does first.
        /// </summary>
        public ResourceWrapper() : base(ushort.Parse(LocalResources.GetString<string>(() => Properties.Resources.Port)), (Icon) LocalResources.GetObject<Icon>(() => Properties.Resources.notifyIcon), LocalResources.GetString<string>(() => Properties.Resources.LoggerCaption))
        {
        }
    }

    /// <summary>
    /// Static tables from protocol statuses and modes to the names in Consts.Events and
    /// Consts.States. Each getter returns an empty value, not an exception, when a key is absent.
    /// </summary>
    internal static class ConstCerberus
    {
        /// <summary>
        /// Maps sixteen statuses to the STATUS_ string of the same name. No entry yields
        /// STATUS_UNKNOWN, so an unlisted status reaches callers as string.Empty.
        /// </summary>
        private static Dictionary<Protocol.ApplicationUnit.Statuses, string> _statusEvents = new Dictionary<Protocol.ApplicationUnit.Statuses, string> { { Protocol.ApplicationUnit.Statuses.Active, "STATUS_ACTIVE" }, { Protocol.ApplicationUnit.Statuses.ActiveConfirm, "STATUS_ACTIVE_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.ActiveNoConform, "STATUS_ACTIVE_NO_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.Alarm, "STATUS_ALARM" }, { Protocol.ApplicationUnit.Statuses.Confirm, "STATUS_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.Disable, "STATUS_DISABLE" }, { Protocol.ApplicationUnit.Statuses.Normal, "STATUS_NORMAL" }, { Protocol.ApplicationUnit.Statuses.SupervisionActive, "STATUS_SUPERVISION_ACTIVE" }, { Protocol.ApplicationUnit.Statuses.TroubleCommunication, "STATUS_TROUBLE_COMMUNICATION" }, { Protocol.ApplicationUnit.Statuses.TroubleGrounding, "STATUS_TROUBLE_GROUNDING" }, { Protocol.ApplicationUnit.Statuses.TroubleOpen, "STATUS_TROUBLE_OPEN" }, { Protocol.ApplicationUnit.Statuses.TroubleOther, "STATUS_TROUBLE_OTHER" }, { Protocol.ApplicationUnit.Statuses.TroubleOverload, "STATUS_TROUBLE_OVERLOAD" }, { Protocol.ApplicationUnit.Statuses.TroubleParametr, "STATUS_TROUBLE_PARAMETER" }, { Protocol.ApplicationUnit.Statuses.TroubleShort, "STATUS_TROUBLE_SHORT" }, { Protocol.ApplicationUnit.Statuses.TroubleNoVoltage, "STATUS_TROUBLE_NO_VOLTAGE" } };
        /// <summary>
        /// Holds the same sixteen pairs as _statusEvents, but only GetStateOnStatus reads it, so
        /// state names can change without touching event names.
        /// </summary>
        private static Dictionary<Protocol.ApplicationUnit.Statuses, string> _statusStates = new Dictionary<Protocol.ApplicationUnit.Statuses, string> { { Protocol.ApplicationUnit.Statuses.Active, "STATUS_ACTIVE" }, { Protocol.ApplicationUnit.Statuses.ActiveConfirm, "STATUS_ACTIVE_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.ActiveNoConform, "STATUS_ACTIVE_NO_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.Alarm, "STATUS_ALARM" }, { Protocol.ApplicationUnit.Statuses.Confirm, "STATUS_CONFIRM" }, { Protocol.ApplicationUnit.Statuses.Disable, "STATUS_DISABLE" }, { Protocol.ApplicationUnit.Statuses.Normal, "STATUS_NORMAL" }, { Protocol.ApplicationUnit.Statuses.SupervisionActive, "STATUS_SUPERVISION_ACTIVE" }, { Protocol.ApplicationUnit.Statuses.TroubleCommunication, "STATUS_TROUBLE_COMMUNICATION" }, { Protocol.ApplicationUnit.Statuses.TroubleGrounding, "STATUS_TROUBLE_GROUNDING" }, { Protocol.ApplicationUnit.Statuses.TroubleOpen, "STATUS_TROUBLE_OPEN" }, { Protocol.ApplicationUnit.Statuses.TroubleOther, "STATUS_TROUBLE_OTHER" }, { Protocol.ApplicationUnit.Statuses.TroubleOverload, "STATUS_TROUBLE_OVERLOAD" }, { Protocol.ApplicationUnit.Statuses.TroubleParametr, "STATUS_TROUBLE_PARAMETER" }, { Protocol.ApplicationUnit.Statuses.TroubleShort, "STATUS_TROUBLE_SHORT" }, { Protocol.ApplicationUnit.Statuses.TroubleNoVoltage, "STATUS_TROUBLE_NO_VOLTAGE" } };
        /// <summary>
        /// Covers seventeen modes, one event name each, including combined and normal variants such
        /// as TestLed, ExchangeNormal and Unknown.
        /// </summary>
        private static Dictionary<Protocol.ApplicationUnit.Modes, string> _modesEvents = new Dictionary<Protocol.ApplicationUnit.Modes, string> { { Protocol.ApplicationUnit.Modes.Auto, "MODE_AUTO" }, { Protocol.ApplicationUnit.Modes.Manual, "MODE_MANUAL" }, { Protocol.ApplicationUnit.Modes.ExchangeLevel1, "MODE_EXCHANGE_LEVEL1" }, { Protocol.ApplicationUnit.Modes.ExchangeLevel2, "MODE_EXCHANGE_LEVEL2" }, { Protocol.ApplicationUnit.Modes.ExchangeLevel3, "MODE_EXCHANGE_LEVEL3" }, { Protocol.ApplicationUnit.Modes.ExchangeNormal, "MODE_EXCHANGE_NORMAL" }, { Protocol.ApplicationUnit.Modes.Test, "MODE_TEST" }, { Protocol.ApplicationUnit.Modes.WalkTest, "MODE_WALK_TEST" }, { Protocol.ApplicationUnit.Modes.Led, "MODE_LED" }, { Protocol.ApplicationUnit.Modes.TestLed, "MODE_TEST_LED" }, { Protocol.ApplicationUnit.Modes.WalkTestLed, "MODE_WALK_TEST_LED" }, { Protocol.ApplicationUnit.Modes.Normal, "MODE_NORMAL" }, { Protocol.ApplicationUnit.Modes.TypeMismatch, "MODE_TYPE_MISMATCH" }, { Protocol.ApplicationUnit.Modes.MismatchNormal, "MODE_MISMATCH_NORMAL" }, { Protocol.ApplicationUnit.Modes.UnConfigure, "MODE_UNCONFIGURE" }, { Protocol.ApplicationUnit.Modes.UnConfigureNormal, "MODE_UNCONFIGURE_NORMAL" }, { Protocol.ApplicationUnit.Modes.Unknown, "MODE_UNKNOWN" } };
        /// <summary>
        /// Maps a mode to every state it sets, not to a single name: TestLed yields
        /// {"MODE_TEST","MODE_LED"} and WalkTestLed yields {"MODE_WALK_TEST","MODE_LED"}. Normal,
        /// ExchangeNormal, MismatchNormal, UnConfigureNormal and Unknown have no entry, so they
        /// produce no states.
        /// </summary>
        private static Dictionary<Protocol.ApplicationUnit.Modes, string[]> _modesStates = new Dictionary<Protocol.ApplicationUnit.Modes, string[]> { { Protocol.ApplicationUnit.Modes.Auto, new string[] { "MODE_AUTO" } }, { Protocol.ApplicationUnit.Modes.Manual, new string[] { "MODE_MANUAL" } }, { Protocol.ApplicationUnit.Modes.ExchangeLevel1, new string[] { "MODE_EXCHANGE_LEVEL1" } }, { Protocol.ApplicationUnit.Modes.ExchangeLevel2, new string[] { "MODE_EXCHANGE_LEVEL2" } }, { Protocol.ApplicationUnit.Modes.ExchangeLevel3, new string[] { "MODE_EXCHANGE_LEVEL3" } }, { Protocol.ApplicationUnit.Modes.Test, new string[] { "MODE_TEST" } }, { Protocol.ApplicationUnit.Modes.WalkTest, new string[] { "MODE_WALK_TEST" } }, { Protocol.ApplicationUnit.Modes.Led, new string[] { "MODE_LED" } }, { Protocol.ApplicationUnit.Modes.TestLed, new string[] { "MODE_TEST", "MODE_LED" } }, { Protocol.ApplicationUnit.Modes.WalkTestLed, new string[] { "MODE_WALK_TEST", "MODE_LED" } }, { Protocol.ApplicationUnit.Modes.TypeMismatch, new string[] { "MODE_TYPE_MISMATCH" } }, { Protocol.ApplicationUnit.Modes.UnConfigure, new string[] { "MODE_UNCONFIGURE" } } };

        /// <summary>
        /// A single TryGetValue lookup in _modesEvents; an absent mode gives string.Empty instead
        /// of a KeyNotFoundException.
        /// </summary>
        public static string GetEventOnMode(Protocol.ApplicationUnit.Modes mode)
        {
            string str;
            if (!_modesEvents.TryGetValue(mode, out str))
            {
                return string.Empty;
            }
            return str;
        }

        /// <summary>
        /// Returns the array stored in the table itself, so a caller that writes into it changes
        /// what later calls see. An absent mode, such as Normal, gets a new zero-length array, so
        /// callers can loop over the result without a null check.
        /// </summary>
        public static string[] GetStatesOnMode(Protocol.ApplicationUnit.Modes mode)
        {
            string[] strArray;
            if (!_modesStates.TryGetValue(mode, out strArray))
            {
                return new string[0];
            }
            return strArray;
        }

        /// <summary>
        /// Reads _statusEvents and gives string.Empty for any status that is not in the table.
        /// </summary>
        public static string GetEventOnStatus(Protocol.ApplicationUnit.Statuses status)
        {
            string str;
            if (!_statusEvents.TryGetValue(status, out str))
            {
                return string.Empty;
            }
            return str;
        }

        /// <summary>
        /// Does the same lookup as GetEventOnStatus, but against _statusStates.
        /// </summary>
        public static string GetStateOnStatus(Protocol.ApplicationUnit.Statuses status)
        {
            string str;
            if (!_statusStates.TryGetValue(status, out str))
            {
                return string.Empty;
            }
            return str;
        }
    }

    /// <summary>
    /// Byte-list helpers that put the most significant byte first. A value written by an AddX
    /// method and read by the matching GetX method at the same offset comes back unchanged, within
    /// that type's range.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// The cast keeps only the low eight bits: 300 is stored as 44 and -1 as 255.
        /// </summary>
        public static void AddByte(this List<byte> source, int value)
        {
            source.Add((byte) value);
        }

        /// <summary>
        /// Appends four bytes from high to low: 0x12345678 becomes 12 34 56 78.
        /// </summary>
        public static void AddInt(this List<byte> source, int value)
        {
            source.Add((byte) (value >> 0x18));
            source.Add((byte) (value >> 0x10));
            source.Add((byte) (value >> 8));
            source.Add((byte) value);
        }

        /// <summary>
        /// Shifts the sign-extended value, so negative numbers keep their two's-complement bytes:
        /// -2 is stored as FF FE.
        /// </summary>
        public static void AddShort(this List<byte> source, short value)
        {
            source.Add((byte) (value >> 8));
            source.Add((byte) value);
        }

        /// <summary>
        /// Uses the same byte order as AddInt; with no sign involved, 0xFFFFFFFE is stored as FF FF
        /// FF FE.
        /// </summary>
        public static void AddUInt(this List<byte> source, uint value)
        {
            source.Add((byte) (value >> 0x18));
            source.Add((byte) (value >> 0x10));
            source.Add((byte) (value >> 8));
            source.Add((byte) value);
        }

        /// <summary>
        /// 0xABCD is stored as AB CD.
        /// </summary>
        public static void AddUShort(this List<byte> source, ushort value)
        {
            source.Add((byte) (value >> 8));
            source.Add((byte) value);
        }

        /// <summary>
        /// Needs index + 3 &lt; Count, or the list indexer throws ArgumentOutOfRangeException. Each
        /// byte becomes an int before shifting, so a first byte of 0x80 or more sets the sign bit:
        /// FF FF FF FE reads as -2.
        /// </summary>
        public static int GetInt(this List<byte> source, int index)
        {
            return ((((source[index] << 0x18) | (source[index + 1] << 0x10)) | (source[index + 2] << 8)) | source[index + 3]);
        }

        /// <summary>
        /// The cast to short brings the sign back: FF FE forms 0xFFFE, which becomes -2.
        /// </summary>
        public static short GetShort(this List<byte> source, int index)
        {
            return (short) ((source[index] << 8) | source[index + 1]);
        }

        /// <summary>
        /// Casting the first byte to uint before the 24-bit shift keeps the result non-negative: FF
        /// FF FF FE reads as 4294967294.
        /// </summary>
        public static uint GetUInt(this List<byte> source, int index)
        {
            return (uint) ((((((uint) source[index]) << 0x18) | (((uint) source[index + 1]) << 0x10)) | (source[index + 2] << 8)) | source[index + 3]);
        }

        /// <summary>
        /// Reads the bytes at index and index + 1, so index must be below Count - 1: AB CD gives
        /// 43981.
        /// </summary>
        public static ushort GetUShort(this List<byte> source, int index)
        {
            return (ushort) ((source[index] << 8) | source[index + 1]);
        }
    }
}

namespace QuadeDor.cerberus_run
{
    using CSharpRunUtils;
    using DebugForm;
    using QuadeDor.cerberus_run;
    using QuadeDor.cerberus_run.Properties;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Entry point that opens the debug window for the device tree named by the first argument.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded COM apartment, and this attribute
        /// sets that for Main.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Must run first, because both the error message below and ResourceWrapper read
            // localized strings through LocalResources.
            LocalResources.Init(typeof(Resources));
            // With no arguments, only an error box is shown and Main returns, so nothing else is
            // set up. Arguments after the first are ignored.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(LocalResources.GetString<string>(() => Properties.Resources.NoParametersError), LocalResources.GetString<string>(() => Properties.Resources.ErrorCaption), MessageBoxButtons.OK);
            }
            else
            {
                // The first argument becomes part of every log prefix: an argument "5" gives
                // "CERBERUS 5 | ".
                Logging.Init($"CERBERUS {args[0]} | ", typeof(Program));
                // The same argument goes to App.Init together with the factory, and App.Inst is
                // read only after this call.
                App.Init(new DevicesFactory(), args[0]);
                // Both calls must come before any form is created;
                // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
                // exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Runs the message loop until the DebugForm closes. ResourceWrapper is built here,
                // after LocalResources.Init, because its constructor reads resources.
                Application.Run(new global::DebugForm.DebugForm(App.Inst, new ResourceWrapper()));
            }
        }
    }
}

namespace QuadeDor.cerberus_run
{
    /// <summary>
    /// Shared string names for object types, parameter keys, events, states and commands, used by
    /// the factory and the lookup tables above.
    /// </summary>
    internal class Consts
    {
        /// <summary>
        /// Each value equals its constant's name, and each must match a case in
        /// DevicesFactory.Create or that type gets no device.
        /// </summary>
        public static class Objects
        {
            public const string CERBERUS = "CERBERUS";
            public const string CERBERUS_POWER = "CERBERUS_POWER";
            public const string CERBERUS_MAIN_POWER = "CERBERUS_MAIN_POWER";
            public const string CERBERUS_RSRV_POWER = "CERBERUS_RSRV_POWER";
            public const string CERBERUS_BATTERY = "CERBERUS_BATTERY";
            public const string CERBERUS_IOS = "CERBERUS_IOS";
            public const string CERBERUS_IO_NAC = "CERBERUS_IO_NAC";
            public const string CERBERUS_IO = "CERBERUS_IO";
            public const string CERBERUS_EXT_PORT = "CERBERUS_EXT_PORT";
            public const string CERBERUS_EXT_DEVICE = "CERBERUS_EXT_DEVICE";
            public const string CERBERUS_LINE = "CERBERUS_LINE";
            public const string CERBERUS_FDT = "CERBERUS_FDT";
            public const string CERBERUS_FDO = "CERBERUS_FDO";
            public const string CERBERUS_FDM = "CERBERUS_FDM";
            public const string CERBERUS_FDCI_2 = "CERBERUS_FDCI_2";
            public const string CERBERUS_FDCI_2_I = "CERBERUS_FDCI_2_I";
            public const string CERBERUS_FDCIO_2 = "CERBERUS_FDCIO_2";
            public const string CERBERUS_FDCIO_2_I = "CERBERUS_FDCIO_2_I";
            public const string CERBERUS_FDCIO_2_O = "CERBERUS_FDCIO_2_O";
            public const string CERBERUS_FDCL = "CERBERUS_FDCL";
        }

        /// <summary>
        /// Parameter keys. ID, COM_PORT and TIMEOUT start with an underscore while STATE and
        /// FILENAME do not, so the exact spelling matters wherever they are looked up.
        /// </summary>
        public static class Params
        {
            public const string ID = "_id";
            public const string COM_PORT = "_com_port";
            public const string TIMEOUT = "_timeout";
            public const string STATE = "state";
            public const string FILENAME = "filename";
        }

        /// <summary>
        /// Event names. The status and mode groups hold the strings that
        /// ConstCerberus.GetEventOnStatus and GetEventOnMode return.
        /// </summary>
        public static class Events
        {
            public const string NORMAL_LINK = "NORMAL_LINK";
            public const string LOST_LINK = "LOST_LINK";
            public const string READ_CONFIG_SUCCESS = "READ_CONFIG_SUCCESS";
            public const string READ_CONFIG_FAIL = "READ_CONFIG_FAIL";
            public const string TREE_SEND_COMPLETE = "TREE_SEND_COMPLETE";

            /// <summary>
            /// Declared here, although no entry in ConstCerberus produces it.
            /// </summary>
            public const string STATUS_UNKNOWN = "STATUS_UNKNOWN";
            public const string STATUS_ACTIVE = "STATUS_ACTIVE";
            public const string STATUS_ACTIVE_CONFIRM = "STATUS_ACTIVE_CONFIRM";
            public const string STATUS_ACTIVE_NO_CONFIRM = "STATUS_ACTIVE_NO_CONFIRM";
            public const string STATUS_ALARM = "STATUS_ALARM";
            public const string STATUS_CONFIRM = "STATUS_CONFIRM";
            public const string STATUS_DISABLE = "STATUS_DISABLE";
            public const string STATUS_NORMAL = "STATUS_NORMAL";
            public const string STATUS_SUPERVISION_ACTIVE = "STATUS_SUPERVISION_ACTIVE";
            public const string STATUS_TROUBLE_COMMUNICATION = "STATUS_TROUBLE_COMMUNICATION";
            public const string STATUS_TROUBLE_GROUNDING = "STATUS_TROUBLE_GROUNDING";
            public const string STATUS_TROUBLE_OPEN = "STATUS_TROUBLE_OPEN";
            public const string STATUS_TROUBLE_OTHER = "STATUS_TROUBLE_OTHER";
            public const string STATUS_TROUBLE_OVERLOAD = "STATUS_TROUBLE_OVERLOAD";
            public const string STATUS_TROUBLE_PARAMETER = "STATUS_TROUBLE_PARAMETER";
            public const string STATUS_TROUBLE_SHORT = "STATUS_TROUBLE_SHORT";
            public const string STATUS_TROUBLE_NO_VOLTAGE = "STATUS_TROUBLE_NO_VOLTAGE";

            /// <summary>
            /// These seventeen mode events match the seventeen entries of _modesEvents, including
            /// the combined LED and normal variants.
            /// </summary>
            public const string MODE_NORMAL = "MODE_NORMAL";
            public const string MODE_EXCHANGE_LEVEL1 = "MODE_EXCHANGE_LEVEL1";
            public const string MODE_EXCHANGE_LEVEL2 = "MODE_EXCHANGE_LEVEL2";
            public const string MODE_EXCHANGE_LEVEL3 = "MODE_EXCHANGE_LEVEL3";
            public const string MODE_TEST = "MODE_TEST";
            public const string MODE_WALK_TEST = "MODE_WALK_TEST";
            public const string MODE_LED = "MODE_LED";
            public const string MODE_TEST_LED = "MODE_TEST_LED";
            public const string MODE_WALK_TEST_LED = "MODE_WALK_TEST_LED";
            public const string MODE_UNCONFIGURE = "MODE_UNCONFIGURE";
            public const string MODE_UNKNOWN = "MODE_UNKNOWN";
            public const string MODE_TYPE_MISMATCH = "MODE_TYPE_MISMATCH";
            public const string MODE_AUTO = "MODE_AUTO";
            public const string MODE_MANUAL = "MODE_MANUAL";
            public const string MODE_UNCONFIGURE_NORMAL = "MODE_UNCONFIGURE_NORMAL";
            public const string MODE_MISMATCH_NORMAL = "MODE_MISMATCH_NORMAL";
            public const string MODE_EXCHANGE_NORMAL = "MODE_EXCHANGE_NORMAL";
        }

        /// <summary>
        /// State names. They repeat the event strings, so an event and the state it sets share one
        /// spelling.
        /// </summary>
        public static class States
        {
            public const string STATUS_UNKNOWN = "STATUS_UNKNOWN";
            public const string STATUS_ACTIVE = "STATUS_ACTIVE";
            public const string STATUS_ACTIVE_CONFIRM = "STATUS_ACTIVE_CONFIRM";
            public const string STATUS_ACTIVE_NO_CONFIRM = "STATUS_ACTIVE_NO_CONFIRM";
            public const string STATUS_ALARM = "STATUS_ALARM";
            public const string STATUS_CONFIRM = "STATUS_CONFIRM";
            public const string STATUS_DISABLE = "STATUS_DISABLE";
            public const string STATUS_NORMAL = "STATUS_NORMAL";
            public const string STATUS_SUPERVISION_ACTIVE = "STATUS_SUPERVISION_ACTIVE";
            public const string STATUS_TROUBLE_COMMUNICATION = "STATUS_TROUBLE_COMMUNICATION";
            public const string STATUS_TROUBLE_GROUNDING = "STATUS_TROUBLE_GROUNDING";
            public const string STATUS_TROUBLE_OPEN = "STATUS_TROUBLE_OPEN";
            public const string STATUS_TROUBLE_OTHER = "STATUS_TROUBLE_OTHER";
            public const string STATUS_TROUBLE_OVERLOAD = "STATUS_TROUBLE_OVERLOAD";
            public const string STATUS_TROUBLE_PARAMETER = "STATUS_TROUBLE_PARAMETER";
            public const string STATUS_TROUBLE_SHORT = "STATUS_TROUBLE_SHORT";
            public const string STATUS_TROUBLE_NO_VOLTAGE = "STATUS_TROUBLE_NO_VOLTAGE";

            /// <summary>
            /// Only the ten single modes appear here, the same ones _modesStates returns; combined
            /// modes such as TestLed are given as two of these states.
            /// </summary>
            public const string MODE_EXCHANGE_LEVEL1 = "MODE_EXCHANGE_LEVEL1";
            public const string MODE_EXCHANGE_LEVEL2 = "MODE_EXCHANGE_LEVEL2";
            public const string MODE_EXCHANGE_LEVEL3 = "MODE_EXCHANGE_LEVEL3";
            public const string MODE_TEST = "MODE_TEST";
            public const string MODE_WALK_TEST = "MODE_WALK_TEST";
            public const string MODE_LED = "MODE_LED";
            public const string MODE_UNCONFIGURE = "MODE_UNCONFIGURE";
            public const string MODE_TYPE_MISMATCH = "MODE_TYPE_MISMATCH";
            public const string MODE_AUTO = "MODE_AUTO";
            public const string MODE_MANUAL = "MODE_MANUAL";
        }

        /// <summary>
        /// Command names, plus READ_CONFIG and RECONNECT, which have no CMD_ prefix.
        /// </summary>
        public static class Reacts
        {
            public const string CMD_ACTIVATE = "CMD_ACTIVATE";
            public const string CMD_DEACTIVATE = "CMD_DEACTIVATE";
            public const string CMD_ENABLE = "CMD_ENABLE";
            public const string CMD_DISABLE = "CMD_DISABLE";
            public const string CMD_WALK_TEST = "CMD_WALK_TEST";
            public const string CMD_TEST = "CMD_TEST";
            public const string CMD_RESTORE = "CMD_RESTORE";
            public const string CMD_ACTIVATE_LED = "CMD_ACTIVATE_LED";
            public const string CMD_DEACTIVATE_LED = "CMD_DEACTIVATE_LED";
            public const string CMD_MANUAL = "CMD_MANUAL";
            public const string CMD_AUTO = "CMD_AUTO";
            public const string CMD_SILENCE = "CMD_SILENCE";
            public const string CMD_RESET = "CMD_RESET";
            public const string CMD_SET_TIME = "CMD_SET_TIME";
            public const string READ_CONFIG = "READ_CONFIG";
            public const string RECONNECT = "RECONNECT";
        }
    }
}
