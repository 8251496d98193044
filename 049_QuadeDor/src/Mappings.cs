/*
 * Defines the string constants that name commands, events, hardware types and models, object type
 * identifiers and parameter keys, plus two lookups that relate them. Objects.GetParentType moves
 * one step up a fixed type tree that ends at ROOT. ObjUtils holds a list, filled once by its
 * static constructor. Each row pairs an object type and its parent type with a model, description
 * and device type, and GetChildTypeByKind searches those rows using a JHardware.JHardwareKind plus
 * a parent type. Reacts.IsControlReact separates command actions from service actions, and Params
 * holds key names, some with a {0} format slot.
 */
namespace QuadeDor
{
    using System.Collections.Generic;
    using System;
    using XAbc;
    using FortNetUsbAPI;

    // ============================================================================
    internal abstract class Reacts
    {
        // Служебные команды
        internal const string SyncTree = "HARDWARE_SYNC";
        /// <summary>
        /// SyncTree, SyncDB and ImportDB are service actions. IsControlReact below does not list
        /// them, so it returns false for them, as it does for null or any other string outside its
        /// list.
        /// </summary>
        internal const string SyncDB = "BD_SYNC";
        internal const string ImportDB = "BD_IMPORT";

        // Дополнительные команды для АЦ
        internal const string FireUnlockOff = "FIRE_UNLOCK_OFF";    // Отмена команды розлочки

        // Основные команды
        internal const string Arm = "ARM";
        /// <summary>
        /// From Disarm down to ModeReset, these eight constants, together with Arm and
        /// FireUnlockOff, are the ten strings IsControlReact accepts. The comparison uses C# string
        /// equality, which is ordinal and case-sensitive, so "arm" or "Arm " is not treated as a
        /// command.
        /// </summary>
        internal const string Disarm = "DISARM";
        internal const string On = "ON";
        internal const string Off = "OFF";
        internal const string ModeDuty = "MODE_DUTY";
        internal const string ModeClose = "MODE_CLOSE";
        internal const string ModeOpen = "MODE_OPEN";
        /// <summary>
        /// IsControlReact compares whole strings, so ModeOpenOnce is matched as its own value and
        /// is never taken for ModeOpen with extra text.
        /// </summary>
        internal const string ModeOpenOnce = "MODE_OPEN_ONCE";
        internal const string ModeReset = "MODE_RESET";

        // Если реакция является командой
        internal static bool IsControlReact(string action) =>
            action == FireUnlockOff ||
            action == Arm ||
            action == Disarm ||
            action == On ||
            action == Off ||
            action == ModeDuty ||
            action == ModeClose ||
            action == ModeOpen ||
			action == ModeOpenOnce ||
			action == ModeReset;
    }

    // ============================================================================
    internal abstract class Events
    {
        /// <summary>
        /// SystemMessage is the event that GetChildTypeByKind sends through
        /// CoreSenderSingleton.SendRootToCore when a hardware kind matches no row, or more than one
        /// row, of the sync map.
        /// </summary>
        internal const string ServerLost = "SERVER_LOST";
        internal const string ServerOnline = "SERVER_ONLINE";
        internal const string SystemMessage = "SYSTEM_MESSAGE";
    }

    // ============================================================================
    internal abstract class HwTypes
    {
        // Типы согласно документации
        internal const string Computer = "Computer";
        /// <summary>
        /// The sync map in ObjUtils passes these same values as string literals in its last
        /// constructor argument, the device type. The exceptions are "Object" for the ROOT row and
        /// the empty type for the timer row. A change here is not carried into that map.
        /// </summary>
        internal const string Controller = "Controller";
        internal const string CheckPoint = "CheckPoint";
        internal const string Reader = "Reader";
        internal const string AlarmKeypad = "AlarmKeypad";
        internal const string LoopsGroup = "LoopsGroup";
        internal const string RelaysGroup = "RelaysGroup";
        /// <summary>
        /// The lower-case g in "Alarmgroup" matters. Sync-map lookups compare device types by exact
        /// string equality, so a kind reporting "AlarmGroup" would not match.
        /// </summary>
        internal const string Alarmgroup = "Alarmgroup";
        internal const string Lift = "Lift";
        internal const string Tambour = "Tambour";
        internal const string AlarmStatusPanel = "AlarmStatusPanel";
        // нижеследующие типы появились в 1.2 измени версии документации
        internal const string Loop = "Loop";
        internal const string Relay = "Relay";
    }

    // ============================================================================
    internal abstract class HwModels
    {
        // Модели согласно документации
        internal const string Computer = "Computer";
        /// <summary>
        /// These values appear as literals in the model argument of the sync map and are compared
        /// with kind.DeviceModel. Computer, Reader, Alarmgroup, Loop and Relay use the same text
        /// here as in HwTypes, so rows for those have equal model and type. Both ABC and ABC-E
        /// controllers use model "ABC", so the model alone does not tell them apart.
        /// </summary>
        internal const string ABC = "ABC";
        internal const string VNC = "VNC";
        internal const string ANC = "ANC";
        internal const string ANCGuard = "ANC-Guard";
        internal const string ANCLarge = "ANC-Large";
        internal const string ABCGuard = "ABC-Guard";
        internal const string DoorRBModule = "DoorRBModule";
        internal const string Door2RBModule = "Door2RBModule";   // -20
        internal const string TurnstileModule = "TurnstileModule";  // -30
        internal const string Reader = "Reader";
        internal const string AlarmKeypadModule = "AlarmKeypadModule";
        internal const string LoopsModule = "LoopsModule";
        internal const string RelaysModule = "RelaysModule";
        internal const string Alarmgroup = "Alarmgroup";
        internal const string LiftModule = "LiftModule";
        internal const string TambourModule = "TambourModule";
        internal const string StatusPanelModule = "StatusPanelModule";
        // нижеследующие модели появились в 1.2 измени версии документации
        internal const string Loop = "Loop";
        internal const string Relay = "Relay";
        /// <summary>
        /// In the sync map, "Door" is the model for both tambour access points (VNCE_T_AP,
        /// ABCG_T_AP) and for ANCL_AP, so the parent type decides which of them a kind becomes.
        /// </summary>
        internal const string Door = "Door";    // используется для ANC-Large
        /// <summary>
        /// In the sync map only the ABCG_AP row uses this model.
        /// </summary>
        internal const string DoorGuardModule = "DoorGuardModule";    // используется для ABC-Guard
    }

    // ============================================================================
    internal abstract class Objects
    {
        /// <summary>
        /// ROOT is the top of the tree. GetParentType has no case for it and throws if given it,
        /// and its sync-map row has an empty parent type, so a lookup with parentType string.Empty
        /// can only resolve to ROOT.
        /// </summary>
        internal const string ROOT = "XABC_ROOT";
        internal const string COMPUTER = "XABC_COMPUTER";
        /// <summary>
        /// Below the controller level, a child constant extends its parent's constant with a
        /// suffix, following GetParentType. For example, XABC_ABC_ARC10_RDR sits under
        /// XABC_ABC_ARC10, which sits under XABC_ABC. Controllers sit under XABC_COMPUTER, which
        /// does not follow this pattern.
        /// </summary>
        internal const string ABC = "XABC_ABC";
        internal const string ABC_ARC10 = "XABC_ABC_ARC10";
        internal const string ABC_ARC10_RDR = "XABC_ABC_ARC10_RDR";
        internal const string ABC_ARC20 = "XABC_ABC_ARC20";
        internal const string ABC_ARC20_RDR = "XABC_ABC_ARC20_RDR";
        internal const string ABC_ARC30 = "XABC_ABC_ARC30";
        internal const string ABC_ARC30_RDR = "XABC_ABC_ARC30_RDR";
        internal const string ABCE = "XABC_ABCE";
        internal const string ABCE_ARC10 = "XABC_ABCE_ARC10";
        internal const string ABCE_ARC10_RDR = "XABC_ABCE_ARC10_RDR";
        internal const string ABCE_ARC20 = "XABC_ABCE_ARC20";
        internal const string ABCE_ARC20_RDR = "XABC_ABCE_ARC20_RDR";
        internal const string ABCE_ARC30 = "XABC_ABCE_ARC30";
        internal const string ABCE_ARC30_RDR = "XABC_ABCE_ARC30_RDR";

        internal const string VNCE = "XABC_VNCE";
        internal const string VNCE_RCP10 = "XABC_VNCE_RCP10";
        internal const string VNCE_RCP10_RDR = "XABC_VNCE_RCP10_RDR";
        internal const string VNCE_RCP20 = "XABC_VNCE_RCP20";
        internal const string VNCE_RCP20_RDR = "XABC_VNCE_RCP20_RDR";
        internal const string VNCE_RCP30 = "XABC_VNCE_RCP30";
        internal const string VNCE_RCP30_RDR = "XABC_VNCE_RCP30_RDR";
        internal const string VNCE_RKB = "XABC_VNCE_RKB";
        internal const string VNCE_RKB_PROX = "XABC_VNCE_RKB_PROX";
        /// <summary>
        /// The tambour branch is three levels deep: VNCE_T holds VNCE_T_AP, which holds
        /// VNCE_T_AP_RDR. ABCG_T repeats the same shape.
        /// </summary>
        internal const string VNCE_T = "XABC_VNCE_T";
        internal const string VNCE_T_AP = "XABC_VNCE_T_AP";
        internal const string VNCE_T_AP_RDR = "XABC_VNCE_T_AP_RDR";
        internal const string VNCE_LIFT = "XABC_VNCE_LIFT";
        internal const string VNCE_RAM8 = "XABC_VNCE_RAM8";
        internal const string VNCE_RAM8_LINE = "XABC_VNCE_RAM8_LINE";
        internal const string VNCE_RRM8 = "XABC_VNCE_RRM8";
        internal const string VNCE_RRM8_RELAY = "XABC_VNCE_RRM8_RELAY";
        internal const string VNCE_GROUP = "XABC_VNCE_GROUP";
        internal const string VNCE_PANEL = "XABC_VNCE_PANEL";
        /// <summary>
        /// The sync-map row for VNCE_TIMER has an empty model and an empty device type.
        /// GetChildTypeByKind therefore returns it only for a kind under VNCE whose model and type
        /// are both empty strings and whose description is "Таймер".
        /// </summary>
        internal const string VNCE_TIMER = "XABC_VNCE_TIMER";

        internal const string ANCE = "XABC_ANCE";
        internal const string ANCE_RDR = "XABC_ANCE_RDR";

        internal const string ANCG = "XABC_ANCG";
        internal const string ANCG_RDR = "XABC_ANCG_RDR";
        internal const string ANCG_LINE = "XABC_ANCG_LINE";
        internal const string ANCG_RELAY = "XABC_ANCG_RELAY";
        internal const string ANCG_GROUP = "XABC_ANCG_GROUP";

        internal const string ANCL = "XABC_ANCL";
        internal const string ANCL_AP = "XABC_ANCL_AP";
        internal const string ANCL_AP_RDR = "XABC_ANCL_AP_RDR";

        internal const string ABCG = "XABC_ABCG";
        internal const string ABCG_ARC10 = "XABC_ABCG_ARC10";
        internal const string ABCG_ARC10_RDR = "XABC_ABCG_ARC10_RDR";
        internal const string ABCG_ARC20 = "XABC_ABCG_ARC20";
        internal const string ABCG_ARC20_RDR = "XABC_ABCG_ARC20_RDR";
        internal const string ABCG_ARC30 = "XABC_ABCG_ARC30";
        internal const string ABCG_ARC30_RDR = "XABC_ABCG_ARC30_RDR";

        internal const string ABCG_T = "XABC_ABCG_T";
        internal const string ABCG_T_AP = "XABC_ABCG_T_AP";
        internal const string ABCG_T_AP_RDR = "XABC_ABCG_T_AP_RDR";

        internal const string ABCG_LIFT = "XABC_ABCG_LIFT";

        internal const string ABCG_AP = "XABC_ABCG_AP";
        internal const string ABCG_AP_RDR = "XABC_ABCG_AP_RDR";
        internal const string ABCG_AP_ZONE = "XABC_ABCG_AP_ZONE";
        internal const string ABCG_AP_RELAY = "XABC_ABCG_AP_RELAY";
        internal const string ABCG_AP_GROUP = "XABC_ABCG_AP_GROUP";

        internal const string ABCG_PANEL = "XABC_ABCG_PANEL";


        /// <summary>
        /// Builds a new list on every call, so a caller can add or remove items without affecting
        /// later calls. Its 19 entries are exactly the object types whose sync-map row has device
        /// type "Reader". That includes VNCE_RKB_PROX, which lacks the _RDR suffix.
        /// </summary>
        internal static List<string> GetReaderTypes()
        {
            return new List<string>()
            {
                ABC_ARC10_RDR,
                ABC_ARC20_RDR,
                ABC_ARC30_RDR,

                ABCE_ARC10_RDR,
                ABCE_ARC20_RDR,
                ABCE_ARC30_RDR,

                VNCE_RCP10_RDR,
                VNCE_RCP20_RDR,
                VNCE_RCP30_RDR,
                VNCE_RKB_PROX,
                VNCE_T_AP_RDR,

                ANCE_RDR,
                ANCG_RDR,
                ANCL_AP_RDR,

                ABCG_ARC10_RDR,
                ABCG_ARC20_RDR,
                ABCG_ARC30_RDR,
                ABCG_T_AP_RDR,
                ABCG_AP_RDR
            };
        }

        /// <summary>
        /// Получить тип родительского объекта по типу ребенка
        /// </summary>
        internal static string GetParentType(string type)
        {
            // Returns a single step up the tree, so finding a full ancestry means calling it
            // repeatedly. For example, ABCG_T_AP_RDR gives ABCG_T_AP, then ABCG_T, ABCG, COMPUTER
            // and ROOT. A further call with ROOT reaches default and throws, so such a loop must
            // stop at ROOT.
            switch(type)
            {
                // COMPUTER is the only type whose parent is ROOT. Each of the seven controllers
                // (ABC, ABCE, VNCE, ANCE, ANCG, ANCL, ABCG) returns COMPUTER as its parent.
                case COMPUTER:
                    return ROOT;

                case ABC:
                    return COMPUTER;

                // The ARC10, ARC20 and ARC30 access point and reader pairs repeat in the same form
                // under ABC, ABCE and ABCG. VNCE follows the same two-level pattern with RCP10,
                // RCP20 and RCP30 names.
                case ABC_ARC10:
                    return ABC;
                case ABC_ARC10_RDR:
                    return ABC_ARC10;

                case ABC_ARC20:
                    return ABC;
                case ABC_ARC20_RDR:
                    return ABC_ARC20;

                case ABC_ARC30:
                    return ABC;
                case ABC_ARC30_RDR:
                    return ABC_ARC30;

                case ABCE:
                    return COMPUTER;

                case ABCE_ARC10:
                    return ABCE;
                case ABCE_ARC10_RDR:
                    return ABCE_ARC10;

                case ABCE_ARC20:
                    return ABCE;
                case ABCE_ARC20_RDR:
                    return ABCE_ARC20;

                case ABCE_ARC30:
                    return ABCE;
                case ABCE_ARC30_RDR:
                    return ABCE_ARC30;

                case VNCE:
                    return COMPUTER;

                case VNCE_RCP10:
                    return VNCE;
                case VNCE_RCP10_RDR:
                    return VNCE_RCP10;

                case VNCE_RCP20:
                    return VNCE;
                case VNCE_RCP20_RDR:
                    return VNCE_RCP20;

                case VNCE_RCP30:
                    return VNCE;
                case VNCE_RCP30_RDR:
                    return VNCE_RCP30;

                // VNCE_RKB_PROX appears in GetReaderTypes, but its parent is the keypad module
                // VNCE_RKB rather than an access point.
                case VNCE_RKB:
                    return VNCE;
                case VNCE_RKB_PROX:
                    return VNCE_RKB;

                case VNCE_T:
                    return VNCE;
                case VNCE_T_AP:
                    return VNCE_T;
                case VNCE_T_AP_RDR:
                    return VNCE_T_AP;

                // VNCE_LIFT, VNCE_GROUP, VNCE_PANEL and VNCE_TIMER have no child types in this
                // switch and sit directly under VNCE.
                case VNCE_LIFT:
                    return VNCE;

                case VNCE_RAM8:
                    return VNCE;
                case VNCE_RAM8_LINE:
                    return VNCE_RAM8;

                case VNCE_RRM8:
                    return VNCE;
                case VNCE_RRM8_RELAY:
                    return VNCE_RRM8;

                case VNCE_GROUP:
                    return VNCE;
                case VNCE_PANEL:
                    return VNCE;

                case VNCE_TIMER:
                    return VNCE;

                case ANCE:
                    return COMPUTER;
                case ANCE_RDR:
                    return ANCE;

                // ANCG's reader, line, relay and group are all direct children of the controller.
                // Under ABCG the same kinds of children sit one level lower, under ABCG_AP.
                case ANCG:
                    return COMPUTER;
                case ANCG_RDR:
                    return ANCG;
                case ANCG_LINE:
                    return ANCG;
                case ANCG_RELAY:
                    return ANCG;
                case ANCG_GROUP:
                    return ANCG;

                // ANCL has no reader of its own; its reader sits under ANCL_AP.
                case ANCL:
                    return COMPUTER;
                case ANCL_AP:
                    return ANCL;
                case ANCL_AP_RDR:
                    return ANCL_AP;

                case ABCG:
                    return COMPUTER;

                case ABCG_ARC10:
                    return ABCG;
                case ABCG_ARC10_RDR:
                    return ABCG_ARC10;

                case ABCG_ARC20:
                    return ABCG;
                case ABCG_ARC20_RDR:
                    return ABCG_ARC20;

                case ABCG_ARC30:
                    return ABCG;
                case ABCG_ARC30_RDR:
                    return ABCG_ARC30;

                case ABCG_T:
                    return ABCG;
                case ABCG_T_AP:
                    return ABCG_T;
                case ABCG_T_AP_RDR:
                    return ABCG_T_AP;

                case ABCG_LIFT:
                    return ABCG;

                // ABCG_AP is the only access point here with loop, relay and group children. In
                // the sync map, its zone child has device type "Loop".
                case ABCG_AP:
                    return ABCG;
                case ABCG_AP_RDR:
                    return ABCG_AP;
                case ABCG_AP_ZONE:
                    return ABCG_AP;
                case ABCG_AP_RELAY:
                    return ABCG_AP;
                case ABCG_AP_GROUP:
                    return ABCG_AP;

                case ABCG_PANEL:
                    return ABCG;

                // Null, ROOT and any string not listed above all end up here. A switch on a null
                // string matches no constant case, so null also throws ArgumentException rather
                // than returning null.
                default:
                    throw new ArgumentException("Неизвестный тип родительского объекта");
            }
        }
    }

    // ============================================================================
    internal static class ObjUtils
    {
        // Класс карты соответствия устройств интеллекту и ФП (дерево, синхронизация...)
        internal class Hw
        {
            /// <summary>
            /// One row of the sync map. The setters are private and only the constructor assigns
            /// them, so rows keep the values they were given in the static constructor.
            /// </summary>
            internal string FortnetType { get; private set; }
            internal string FortnetDescr { get; private set; }
            internal string FortnetModel { get; private set; }
            internal string IntellectType { get; private set; }
            internal string IntellectParentType { get; private set; }

            /// <summary>
            /// Parameter order is the IntellectType value, then parent type, then model,
            /// description and device type. This differs from the order in which the properties are
            /// declared. Every row in the static constructor follows this parameter order, so
            /// swapping arguments would silently break matching.
            /// </summary>
            internal Hw(string itlType, string parent, string fnModel, string fnDescr, string fnType)
            {
                IntellectParentType = parent;
                IntellectType = itlType;
                FortnetModel = fnModel;
                FortnetDescr = fnDescr;
                FortnetType = fnType;
            }
        };


        /// <summary>
        /// Assigned only in the static constructor, which the runtime runs once before ObjUtils is
        /// first used. GetChildTypeByKind returns the first match, so row order decides the result
        /// when more than one row matches.
        /// </summary>
        private static List<Hw> _syncMap;


        // Данные для синхронизции объектов
        static ObjUtils()
        {
            // Rows are appended branch by branch, each parent row before its children. This list
            // is the only data that GetChildTypeByKind searches.
            _syncMap = new List<Hw>();

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.ROOT, string.Empty, "Fake", "Root", "Object"));

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.COMPUTER, Objects.ROOT, "Computer", "Компьютер", "Computer"));

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.ABC, Objects.COMPUTER, "ABC", "Контроллер ABC", "Controller"));

            // ABC_ARC10 appears twice, once with the "RCP-10" description and once with "ARCP-10".
            // Either description therefore resolves to the same type, and the pattern repeats for
            // ARC20 and ARC30 and in each controller branch. The four-field match keeps the two
            // rows from colliding.
            _syncMap.Add(new Hw(Objects.ABC_ARC10, Objects.ABC, "DoorRBModule", "Точка прохода RCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC10, Objects.ABC, "DoorRBModule", "Точка прохода ARCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC10_RDR, Objects.ABC_ARC10, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABC_ARC20, Objects.ABC, "Door2RBModule", "Точка прохода RCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC20, Objects.ABC, "Door2RBModule", "Точка прохода ARCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC20_RDR, Objects.ABC_ARC20, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABC_ARC30, Objects.ABC, "TurnstileModule", "Точка прохода RCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC30, Objects.ABC, "TurnstileModule", "Точка прохода ARCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABC_ARC30_RDR, Objects.ABC_ARC30, "Reader", "Считыватель", "Reader"));

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.ABCE, Objects.COMPUTER, "ABC", "Контроллер ABC-E", "Controller"));

            // ABCE rows repeat the ABC rows with ABCE as parent. The ABC and ABCE controller rows
            // share model "ABC" and type "Controller" and differ only in description, so the
            // description decides which controller type a kind becomes.
            _syncMap.Add(new Hw(Objects.ABCE_ARC10, Objects.ABCE, "DoorRBModule", "Точка прохода RCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC10, Objects.ABCE, "DoorRBModule", "Точка прохода ARCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC10_RDR, Objects.ABCE_ARC10, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABCE_ARC20, Objects.ABCE, "Door2RBModule", "Точка прохода RCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC20, Objects.ABCE, "Door2RBModule", "Точка прохода ARCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC20_RDR, Objects.ABCE_ARC20, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABCE_ARC30, Objects.ABCE, "TurnstileModule", "Точка прохода RCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC30, Objects.ABCE, "TurnstileModule", "Точка прохода ARCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCE_ARC30_RDR, Objects.ABCE_ARC30, "Reader", "Считыватель", "Reader"));

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.VNCE, Objects.COMPUTER, "VNC", "Контроллер VNC-E", "Controller"));

            // VNCE access points use the same model, description and device type triples as the
            // ABC rows, and only the parent tells them apart. A "DoorRBModule" / "Точка прохода
            // RCP-10" / "CheckPoint" kind resolves to VNCE_RCP10 under VNCE and to ABC_ARC10 under
            // ABC.
            _syncMap.Add(new Hw(Objects.VNCE_RCP10, Objects.VNCE, "DoorRBModule", "Точка прохода RCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP10, Objects.VNCE, "DoorRBModule", "Точка прохода ARCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP10_RDR, Objects.VNCE_RCP10, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.VNCE_RCP20, Objects.VNCE, "Door2RBModule", "Точка прохода RCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP20, Objects.VNCE, "Door2RBModule", "Точка прохода ARCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP20_RDR, Objects.VNCE_RCP20, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.VNCE_RCP30, Objects.VNCE, "TurnstileModule", "Точка прохода RCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP30, Objects.VNCE, "TurnstileModule", "Точка прохода ARCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_RCP30_RDR, Objects.VNCE_RCP30, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.VNCE_RKB, Objects.VNCE, "AlarmKeypadModule", "Модуль RKB", "AlarmKeypad"));
            // The keypad reader has its own description. A kind described only as "Считыватель"
            // under VNCE_RKB therefore finds no row and yields string.Empty.
            _syncMap.Add(new Hw(Objects.VNCE_RKB_PROX, Objects.VNCE_RKB, "Reader", "Считыватель с клавиатурой KBD-Prox", "Reader"));

            _syncMap.Add(new Hw(Objects.VNCE_T, Objects.VNCE, "TambourModule", "Тамбур", "Tambour"));
            _syncMap.Add(new Hw(Objects.VNCE_T_AP, Objects.VNCE_T, "Door", "Точка прохода", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.VNCE_T_AP_RDR, Objects.VNCE_T_AP, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.VNCE_LIFT, Objects.VNCE, "LiftModule", "Модуль управления лифтом", "Lift"));

            _syncMap.Add(new Hw(Objects.VNCE_RAM8, Objects.VNCE, "LoopsModule", "Модуль охранных шлейфов (RAM8)", "LoopsGroup"));
            // Two loop descriptions, with and without integrity monitoring, both resolve to
            // VNCE_RAM8_LINE.
            _syncMap.Add(new Hw(Objects.VNCE_RAM8_LINE, Objects.VNCE_RAM8, "Loop", "Шлейф сигнализации (с контролем целостности)", "Loop"));
            _syncMap.Add(new Hw(Objects.VNCE_RAM8_LINE, Objects.VNCE_RAM8, "Loop", "Шлейф сигнализации", "Loop"));

            _syncMap.Add(new Hw(Objects.VNCE_RRM8, Objects.VNCE, "RelaysModule", "Модуль релейных выходов (RRM8)", "RelaysGroup"));
            _syncMap.Add(new Hw(Objects.VNCE_RRM8_RELAY, Objects.VNCE_RRM8, "Relay", "Релейный выход", "Relay"));

            _syncMap.Add(new Hw(Objects.VNCE_GROUP, Objects.VNCE, "Alarmgroup", "Группа охранных шлейфов", "Alarmgroup"));
            _syncMap.Add(new Hw(Objects.VNCE_PANEL, Objects.VNCE, "StatusPanelModule", "Статусная панель", "AlarmStatusPanel"));

            // Both the model and the device type are string.Empty here; see VNCE_TIMER above for
            // what this means for matching.
            _syncMap.Add(new Hw(Objects.VNCE_TIMER, Objects.VNCE, string.Empty, "Таймер", string.Empty));

            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.ANCE, Objects.COMPUTER, "ANC", "Контроллер ANC-E", "Controller"));
            // ANCE's reader is a direct child of the controller, with no access point level
            // between them.
            _syncMap.Add(new Hw(Objects.ANCE_RDR, Objects.ANCE, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ANCG, Objects.COMPUTER, "ANC-Guard", "Контроллер ANC-Guard", "Controller"));
            _syncMap.Add(new Hw(Objects.ANCG_RDR, Objects.ANCG, "Reader", "Считыватель", "Reader"));
            // ANCG lists only the plain loop description. A kind under ANCG with the
            // integrity-monitored description matches nothing and is reported as unknown.
            _syncMap.Add(new Hw(Objects.ANCG_LINE, Objects.ANCG, "Loop", "Шлейф сигнализации", "Loop"));
            _syncMap.Add(new Hw(Objects.ANCG_RELAY, Objects.ANCG, "Relay", "Релейный выход", "Relay"));
            _syncMap.Add(new Hw(Objects.ANCG_GROUP, Objects.ANCG, "Alarmgroup", "Группа охранных шлейфов", "Alarmgroup"));

            _syncMap.Add(new Hw(Objects.ANCL, Objects.COMPUTER, "ANC-Large", "Контроллер ANC-Large", "Controller"));
            // The ANC-Large access point uses model "Door", and its reader sits below it.
            _syncMap.Add(new Hw(Objects.ANCL_AP, Objects.ANCL, "Door", "Точка прохода", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ANCL_AP_RDR, Objects.ANCL_AP, "Reader", "Считыватель", "Reader"));
            
            // ------------------------------------------------------------------------
            _syncMap.Add(new Hw(Objects.ABCG, Objects.COMPUTER, "ABC-Guard", "Контроллер ABC-Guard", "Controller"));

            _syncMap.Add(new Hw(Objects.ABCG_ARC10, Objects.ABCG, "DoorRBModule", "Точка прохода RCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC10, Objects.ABCG, "DoorRBModule", "Точка прохода ARCP-10", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC10_RDR, Objects.ABCG_ARC10, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABCG_ARC20, Objects.ABCG, "Door2RBModule", "Точка прохода RCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC20, Objects.ABCG, "Door2RBModule", "Точка прохода ARCP-20", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC20_RDR, Objects.ABCG_ARC20, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABCG_ARC30, Objects.ABCG, "TurnstileModule", "Точка прохода RCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC30, Objects.ABCG, "TurnstileModule", "Точка прохода ARCP-30", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_ARC30_RDR, Objects.ABCG_ARC30, "Reader", "Считыватель", "Reader"));

            _syncMap.Add(new Hw(Objects.ABCG_T, Objects.ABCG, "TambourModule", "Тамбур", "Tambour"));
            _syncMap.Add(new Hw(Objects.ABCG_T_AP, Objects.ABCG_T, "Door", "Точка прохода", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_T_AP_RDR, Objects.ABCG_T_AP, "Reader", "Считыватель", "Reader"));

            // This is the only row with model "DoorGuardModule". Its four children below all use
            // ABCG_AP as parent.
            _syncMap.Add(new Hw(Objects.ABCG_AP, Objects.ABCG, "DoorGuardModule", "Охраняемая точка прохода", "CheckPoint"));
            _syncMap.Add(new Hw(Objects.ABCG_AP_RDR, Objects.ABCG_AP, "Reader", "Считыватель", "Reader"));
            // ABCG_AP_ZONE is listed only with the integrity-monitored loop description, the
            // reverse of ANCG_LINE.
            _syncMap.Add(new Hw(Objects.ABCG_AP_ZONE, Objects.ABCG_AP, "Loop", "Шлейф сигнализации (с контролем целостности)", "Loop"));
            _syncMap.Add(new Hw(Objects.ABCG_AP_RELAY, Objects.ABCG_AP, "Relay", "Релейный выход", "Relay"));
            _syncMap.Add(new Hw(Objects.ABCG_AP_GROUP, Objects.ABCG_AP, "Alarmgroup", "Группа охранных шлейфов", "Alarmgroup"));

            // The lift and status panel rows are placed after the access point block, but they
            // hang directly under ABCG.
            _syncMap.Add(new Hw(Objects.ABCG_LIFT, Objects.ABCG, "LiftModule", "Модуль управления лифтом", "Lift"));

            _syncMap.Add(new Hw(Objects.ABCG_PANEL, Objects.ABCG, "StatusPanelModule", "Статусная панель", "AlarmStatusPanel"));
        }

        // Получить тип объекта в интеллекте по описанию (типу, модели и тд) от ФП
        /// <summary>
        /// Получить тип объекта в интеллекте по описанию (типу, модели и тд) от ФП. Пустая строка - если объект не может быть проинтерпретирован
        /// </summary>
        /// <param name="kind">Тип прибора в фортнетной библиотеке устройств которому надо найти сущность в интеллекте</param>
        internal static string GetChildTypeByKind(string parentType, JHardware.JHardwareKind kind)
        {
            // FindAll scans every row and keeps those where all four fields are equal by ordinal
            // string comparison. For example, parentType ABCE with a kind of model "Reader", type
            // "Reader" and description "Считыватель" matches nothing, because readers hang under
            // access points, not under ABCE. The list is never empty, so the lambda always runs,
            // and a null kind throws NullReferenceException.
            var res = _syncMap.FindAll(x =>
                x.FortnetDescr == kind.Description &&
                x.FortnetModel == kind.DeviceModel &&
                x.FortnetType == kind.DeviceType &&
                x.IntellectParentType == parentType
            );

            if (res.Count == 0)
            {
                // Reports the model, type and description of the unmatched kind as a SystemMessage
                // before returning.
                CoreSenderSingleton.SendRootToCore(
                    Events.SystemMessage,
                    $"Неизвестный тип объекта... Kind: model:{kind.DeviceModel}, type:{kind.DeviceType}, descr:{kind.Description}"
                );
                // An empty string is the not-found result promised in the summary, and it is not a
                // valid Objects constant.
                return string.Empty;
            }
            else
            {
                // More than one match is reported, but the method still returns the first match in
                // list order rather than failing.
                if (res.Count > 1)
                {
                    CoreSenderSingleton.SendRootToCore(
                        Events.SystemMessage,
                        $"Двойственный тип объекта... Kind: model:{kind.DeviceModel}, type:{kind.DeviceType}, descr:{kind.Description}"
                    );
                }

                // Only IntellectType is returned; the parent given by the caller and the remaining
                // fields of the row are dropped.
                return res[0].IntellectType;
            }
        }
    }


    // ============================================================================
    internal abstract class Params
    {
        // Служебные константы
        internal const string ApiLid = "api_lid";
        /// <summary>
        /// These are parameter key names compared as plain strings, so changing a value changes the
        /// key itself rather than just its label.
        /// </summary>
        internal const string ApiName = "api_name";
        internal const string ApiDescr = "api_descr";
        internal const string ApiType = "api_type";
        internal const string ApiModel = "api_model";
        internal const string ApiMasterLid = "api_master_lid";
        internal const string ServerIp = "server_ip";
        internal const string ServerPort = "server_port";
        internal const string ApiVersion = "api_version";
        internal const string ModuleVersion = "module_version";

        /// <summary>
        /// MultiState is a single key with no format slot.
        /// </summary>
        internal const string MultiState = "multi_state";
        
        //  Служебные константы для работы с базой данных
        internal const string UserPatronymic = "patronymic";
        /// <summary>
        /// UserPatronymic, UserSurname, UserOwnerId and ExPmExternalId hold bare field names with
        /// no group prefix, unlike the dotted keys below.
        /// </summary>
        internal const string UserSurname = "surname";
        internal const string UserOwnerId = "owner_id";
        internal const string ExPmExternalId = "external_id";

        // Константы для работы с уровнями, индивидуальными спискам, каналами считывателей
        internal const string LevelRdrIdFmt = "READER.reader_id.{0}";
        /// <summary>
        /// The READER keys for id, type and time zone each contain a {0} composite-format slot.
        /// LevelRdrIdCount has no slot and is the count key for the reader ids, so per-entry keys
        /// and their count share the "READER.reader_id" stem.
        /// </summary>
        internal const string LevelRdrTypeFmt = "READER.reader_type.{0}";
        internal const string LevelRdrTzFmt = "READER.time_zone.{0}";
        internal const string LevelRdrIdCount = "READER.reader_id.count";

        /// <summary>
        /// LEVELLINK has a single count key covering two formatted keys, id.{0} and lid.{0}.
        /// </summary>
        internal const string LEVELLINK_COUNT = "LEVELLINK.id.count";
        internal const string LEVELLINK_INTLID_FORMAT = "LEVELLINK.id.{0}";
        internal const string LEVELLINK_XABCID_FORMAT = "LEVELLINK.lid.{0}";

        /// <summary>
        /// LEVEL keeps separate count keys for name and lid, each alongside its own {0} format key.
        /// </summary>
        internal const string LEVEL_NAME_FORMAT = "LEVEL.name.{0}";
        internal const string LEVEL_XABCID_FORMAT = "LEVEL.lid.{0}";
        internal const string LEVEL_NAME_COUNT = "LEVEL.name.count";
        internal const string LEVEL_XABCID_COUNT = "LEVEL.lid.count";
    }
}
