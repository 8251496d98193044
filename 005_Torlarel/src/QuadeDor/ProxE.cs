/*
 * Maps ProxE controller settings between a flat, name-keyed parameter store and the device's list
 * of numbered system parameters, and does the same for the controller's IO event table. On read,
 * GetUpdateParamsDictionary looks up each device parameter by id and files its value under a fixed
 * name. On write, getCfgNative builds parameters from the same names, copies into the caller's
 * current list only those whose values differ, and returns null when none differ. IO events travel
 * as groups of five indexed keys (IO.event.N, IO.out.N, IO.delay.N, IO.count.N, IO.active_lvl.N):
 * getIoEventNative reads N from 0 up to IO.out.count, and setIoEvents writes them back along with
 * their counts. The name-to-id pairs in the read and write methods mirror each other, so a setting
 * added to one needs the same name and id in the other.
 */
using System;
using System.Collections.Generic;

using static TorlaRel.DeviceSDK;

using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Controller variant for ProxE devices, supplying its device-specific conversions through the
    /// overridden members below.
    /// </summary>
    class ProxE : Controller
    {
        /// <summary>
        /// System-parameter ids not covered by TorlaRel.ProxEParams.SystemParametersKeys. Because
        /// they form a separate enum, they need their own GetSysParameterByID overload. On write
        /// they are cast to uint ids alongside the SDK keys. Ids 42 and 43 are not listed here.
        /// </summary>
        enum AdvancedSysKeys
        {
            SYS_KEY_MULTIACCESS_AREA = 38,
            SYS_KEY_MULTIACCESS_WAITING_TIME = 39,
            SYS_KEY_MULTIACCESS_RELAY_NUM = 40,
            SYS_KEY_MULTIACCESS_DURATION_TIME = 41,
            SYS_KEY_GATEWAY_DOOR_1_SENSOR = 44,
            SYS_KEY_GATEWAY_DOOR_2_SENSOR = 45,
            SYS_KEY_ESCORT_AREA = 46,
            SYS_KEY_ESCORT_WATING_TIME = 47,
        }
        
        /// <summary>
        /// All construction state is handled by Controller; prms is passed straight to the base
        /// constructor.
        /// </summary>
        public ProxE(Msg prms) : base(prms) { }

        /// <summary>
        /// Static, so it can be used without a controller instance. Each entry holds the boxed
        /// value of the parameter found by id, so the result always has the same 42 keys whatever
        /// the length or order of sysParams, and extra ids in sysParams are ignored. When an id is
        /// absent, List.Find yields the default of DSDK_SYS_PARAMETER; whether reading .value then
        /// gives a default or throws depends on whether that type is a struct or a class.
        /// </summary>
        internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
        {
            // A collection initializer calls Add for each pair, so a repeated key name here would
            // throw ArgumentException at run time; the names below are all distinct. For input k
            // (1..6), the four settings use ids SYS_KEY_IO_(k-1) plus 0, 1, 2 and 3 for active
            // level, event, relay and timer. Adding an int to the enum keeps the enum type, so
            // these calls bind to the SystemParametersKeys overload.
            return new Dictionary<string, object>()
            {
                {"acs_mode",                                 GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_ACCESS_TYPE).value},
                {"system_mode",                              GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IDENT_MODE).value},
                {"tamper_on",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_SHELL_BREAK_CTL).value},
                {"crack_count",                              GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BREAK_COUNT).value},
                {"crack_timeout",                            GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BREAK_TIMER).value},
                {"pass_sensor_crack_door_on",                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_DOOR_BREAK_CTL).value},
                {"alarm_unlock",                             GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_FIRE_ALARM_MODE).value},
                {"relay_out_block_mode",                     GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_RELAY_BLOCK_FROM_HOST).value},
                {"wiegand_out_mode",                         GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_WOUT_MODE).value},
                {"bypass_mode",                              GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BYPASS_MODE).value},
                {"multiaccess_relay",                        GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_MULTIACCESS_RELAY_NUM).value},
                {"multiaccess_waiting",                      GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_MULTIACCESS_WAITING_TIME).value},
                {"multiaccess_duration",                     GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_MULTIACCESS_DURATION_TIME).value},
                {"multiaccess_area",                         GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_MULTIACCESS_AREA).value},
                {"gateway_sensor1",                          GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_GATEWAY_DOOR_1_SENSOR).value},
                {"gateway_sensor2",                          GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_GATEWAY_DOOR_2_SENSOR).value},
                {"escort_waiting",                           GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_ESCORT_WATING_TIME).value},
                {"escort_area",                              GetSysParameterByID(sysParams, AdvancedSysKeys.SYS_KEY_ESCORT_AREA).value},
                {"in1_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0).value},
                {"in1_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 1).value},
                {"in1_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 2).value},
                {"in1_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 3).value},
                {"in2_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1).value},
                {"in2_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 1).value},
                {"in2_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 2).value},
                {"in2_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 3).value},
                {"in3_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2).value},
                {"in3_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 1).value},
                {"in3_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 2).value},
                {"in3_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 3).value},
                {"in4_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3).value},
                {"in4_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 1).value},
                {"in4_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 2).value},
                {"in4_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 3).value},
                {"in5_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4).value},
                {"in5_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 1).value},
                {"in5_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 2).value},
                {"in5_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 3).value},
                {"in6_active_lvl",                           GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5).value},
                {"in6_event",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 1).value},
                {"in6_relay",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 2).value},
                {"in6_timer",                                GetSysParameterByID(sysParams, TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 3).value},
            };
        }

        /// <summary>
        /// Instance entry point to the same mapping, letting callers that hold only a Controller
        /// reach the ProxE-specific static method.
        /// </summary>
        internal override Dictionary<string, object> GetUpdateParamsDictionaryNative(List<DSDK_SYS_PARAMETER> sysParams)
        {
            return GetUpdateParamsDictionary(sysParams);
        }

        /// <summary>
        /// Builds the 42 parameters to write from the names in ItvParams and merges them into
        /// currentParams by id. The caller's list is modified in place and also returned, so after
        /// a successful call both references show the new values. Each value goes through a (uint)
        /// cast on an Int32, so a negative setting such as -1 becomes 4294967295 rather than
        /// failing.
        /// </summary>
        protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
        {
            /// расширенные настройки
            List<DSDK_SYS_PARAMETER> resultParams = new List<DSDK_SYS_PARAMETER>()
            {
                /*идентификация: пропуск/учет*/new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IDENT_MODE,                        value = (uint)ItvParams.GetParamAsInt32("system_mode")},
                /*собственная охрана            */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_SHELL_BREAK_CTL,                      value = (uint)ItvParams.GetParamAsInt32("tamper_on")},
                /*количество попыток подбора    */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BREAK_COUNT,                          value = (uint)ItvParams.GetParamAsInt32("crack_count")},
                /*таймаут подбора               */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BREAK_TIMER,                          value = (uint)ItvParams.GetParamAsInt32("crack_timeout")},
                /*защита от подбора             */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_DOOR_BREAK_CTL,                       value = (uint)ItvParams.GetParamAsInt32("pass_sensor_crack_door_on")},
                /*сиррена/разблокировка         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_FIRE_ALARM_MODE,                     value = (uint)ItvParams.GetParamAsInt32("alarm_unlock")},
                /*увязка выхода с датчиков      */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_RELAY_BLOCK_FROM_HOST,                value = (uint)ItvParams.GetParamAsInt32("relay_out_block_mode")},
                /*формат Wiegand                */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_WOUT_MODE,                           value = (uint)ItvParams.GetParamAsInt32("wiegand_out_mode")},
                /*доступ при отказе системы     */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_BYPASS_MODE,                         value = (uint)ItvParams.GetParamAsInt32("bypass_mode")},
                /*режим идентификации           */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_ACCESS_TYPE,                        value = (uint)ItvParams.GetParamAsInt32("acs_mode")},
                /*multiaccess: number of relay  */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_MULTIACCESS_RELAY_NUM,                                 value = (uint)ItvParams.GetParamAsInt32("multiaccess_relay")},
                /*multiaccess: waiting period   */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_MULTIACCESS_WAITING_TIME,                             value = (uint)ItvParams.GetParamAsInt32("multiaccess_waiting")},
                /*multiaccess: active period    */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_MULTIACCESS_DURATION_TIME,                            value = (uint)ItvParams.GetParamAsInt32("multiaccess_duration")},
                /*multiaccess: area number      */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_MULTIACCESS_AREA,                                    value = (uint)ItvParams.GetParamAsInt32("multiaccess_area")},
                /*gateway: sensor 1             */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_GATEWAY_DOOR_1_SENSOR,                               value = (uint)ItvParams.GetParamAsInt32("gateway_sensor1")},
                /*gateway: sensor 2             */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_GATEWAY_DOOR_2_SENSOR,                               value = (uint)ItvParams.GetParamAsInt32("gateway_sensor2")},
                /*escorting: waiting            */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_ESCORT_WATING_TIME,                                  value = (uint)ItvParams.GetParamAsInt32("escort_waiting")},
                /*escorting: area               */new DSDK_SYS_PARAMETER(){id = (uint)AdvancedSysKeys.SYS_KEY_ESCORT_AREA,                                           value = (uint)ItvParams.GetParamAsInt32("escort_area")},
                /*in1 (io_0): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0,                        value = (uint)ItvParams.GetParamAsInt32("in1_active_lvl")},
                /*in1 (io_0): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in1_event")},
                /*in1 (io_0): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in1_relay")},
                /*in1 (io_0): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_0 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in1_timer")},

                /*in2 (io_1): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1,                        value = (uint)ItvParams.GetParamAsInt32("in2_active_lvl")},
                /*in2 (io_1): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in2_event")},
                /*in2 (io_1): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in2_relay")},
                /*in2 (io_1): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_1 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in2_timer")},

                /*in3 (io_2): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2,                        value = (uint)ItvParams.GetParamAsInt32("in3_active_lvl")},
                /*in3 (io_2): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in3_event")},
                /*in3 (io_2): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in3_relay")},
                /*in3 (io_2): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_2 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in3_timer")},

                /*in4 (io_3): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3,                        value = (uint)ItvParams.GetParamAsInt32("in4_active_lvl")},
                /*in4 (io_3): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in4_event")},
                /*in4 (io_3): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in4_relay")},
                /*in4 (io_3): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_3 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in4_timer")},

                /*in5 (io_4): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4,                        value = (uint)ItvParams.GetParamAsInt32("in5_active_lvl")},
                /*in5 (io_4): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in5_event")},
                /*in5 (io_4): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in5_relay")},
                /*in5 (io_4): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_4 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in5_timer")},

                /*in6 (io_5): 0:NC 1:NO         */new DSDK_SYS_PARAMETER(){id = (uint)TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5,                        value = (uint)ItvParams.GetParamAsInt32("in6_active_lvl")},
                /*in6 (io_5): events            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 1),                 value = (uint)ItvParams.GetParamAsInt32("in6_event")},
                /*in6 (io_5): output            */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 2),                 value = (uint)ItvParams.GetParamAsInt32("in6_relay")},
                /*in6 (io_5): timer             */new DSDK_SYS_PARAMETER(){id = (uint)(TorlaRel.ProxEParams.SystemParametersKeys.SYS_KEY_IO_5 + 3),                 value = (uint)ItvParams.GetParamAsInt32("in6_timer")},
            };

            // Becomes true as soon as any parameter differs from the device's current value. It
            // decides between returning the merged list and rejecting the write.
            bool emptyWrite = false;
            int updated_index;

            // Example: if currentParams holds SYS_KEY_BREAK_COUNT = 3 and crack_count is 5, that
            // entry is replaced and the flag is set. Entries whose values already match are left
            // untouched.
            foreach (DSDK_SYS_PARAMETER parameter in resultParams)
            {
                // Every id built above must already be in currentParams: FindIndex returns -1 for
                // a missing id, and the indexer on the next line then throws
                // ArgumentOutOfRangeException. If an id appears twice, only its first occurrence
                // is compared and replaced.
                updated_index = currentParams.FindIndex(p => p.id == parameter.id);
                // Only the value is compared, since the entry was already matched by id.
                if (currentParams[updated_index].value == parameter.value)
                {
                    continue; // skip equal values
                }

                // Assigning through the index writes the new id/value element into the caller's
                // list itself.
                currentParams[updated_index] = parameter; //put to the actual ld params found by id
                emptyWrite = true;
            }
            // No value differed. The user gets the resource message about a full match with the
            // current configuration, and null is returned instead of the unchanged list, so
            // callers must treat null as no write.
            if (!emptyWrite)
            {
                SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
                return null;
            }

            // The returned list holds every entry the caller passed in, changed or not, not only
            // the 42 built here.
            return currentParams;
        }

        /// <summary>
        /// Rebuilds the IO event table from indexed keys in ItvParams, in index order. The length
        /// comes from IO.out.count alone; the other four count keys written by setIoEvents are not
        /// read here. A count of zero or less yields an empty list.
        /// </summary>
        protected override List<DSDK_IO_EVENT> getIoEventNative()
        {
            List<DSDK_IO_EVENT> io;
            io = new List<DSDK_IO_EVENT>();
            int size = ItvParams.GetParamAsInt32("IO.out.count");
            for (int j = 0; j < size; j++)
            {
                DSDK_IO_EVENT ioev = new DSDK_IO_EVENT();

                // Each field is narrowed from Int32 to ushort. In an unchecked context, values
                // outside 0..65535 wrap: 70000 becomes 4464 and -1 becomes 65535.
                ioev.event_code = (ushort)ItvParams.GetParamAsInt32(String.Format("IO.event.{0}", j));
                ioev.out_code = (ushort)ItvParams.GetParamAsInt32(String.Format("IO.out.{0}", j));
                ioev.period = (ushort)ItvParams.GetParamAsInt32(String.Format("IO.delay.{0}", j));
                ioev.count = (ushort)ItvParams.GetParamAsInt32(String.Format("IO.count.{0}", j));
                ioev.start_value = (ushort)ItvParams.GetParamAsInt32(String.Format("IO.active_lvl.{0}", j));

                io.Add(ioev);
            }

            return io;
        }

        /// <summary>
        /// Writes an IO event list into paramList as the same indexed keys that getIoEventNative
        /// reads back, so a round trip keeps the order of the kept events.
        /// </summary>
        protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
        {
            // j is both the next index to write and, after the loop, the number of kept events. A
            // null ioEventList leaves paramList untouched, count keys included.
            int j = 0;
            /* массив событий */
            if (ioEventList != null)
            {
                foreach (DSDK_IO_EVENT ioev in ioEventList)
                {
                    // Entries with event_code or out_code 0 are skipped without using up an index,
                    // so indices stay contiguous. For [A, B with event_code 0, C], A goes to index
                    // 0, C goes to index 1, and every count key becomes 2.
                    if ((ioev.event_code == 0) || (ioev.out_code == 0)) continue;
                    // Dictionary.Add throws ArgumentException if the key already exists, so
                    // paramList must not yet hold any of these IO keys or the count names.
                    paramList.Add(String.Format("IO.event.{0}", j), ioev.event_code);
                    paramList.Add(String.Format("IO.out.{0}", j), ioev.out_code);
                    paramList.Add(String.Format("IO.delay.{0}", j), ioev.period);
                    paramList.Add(String.Format("IO.count.{0}", j), ioev.count);
                    paramList.Add(String.Format("IO.active_lvl.{0}", j), ioev.start_value);
                    ++j;
                }

                // All five count keys receive the same number, even though getIoEventNative reads
                // only IO.out.count.
                paramList.Add("IO.event.count", j);
                paramList.Add("IO.out.count", j);
                paramList.Add("IO.delay.count", j);
                paramList.Add("IO.count.count", j);
                paramList.Add("IO.active_lvl.count", j);
            }
        }

        /// <summary>
        /// Returns the first parameter whose id equals the enum value cast to uint. List.Find gives
        /// the default of DSDK_SYS_PARAMETER when none matches.
        /// </summary>
        static private DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams, TorlaRel.ProxEParams.SystemParametersKeys id)
        {
            return sysParams.Find(x => x.id == (uint)id);
        }
        /// <summary>
        /// Same lookup for AdvancedSysKeys. A separate overload is needed because the two enum
        /// types do not convert to each other implicitly.
        /// </summary>
        static private DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams, AdvancedSysKeys id)
        {
            return sysParams.Find(x => x.id == (uint)id);
        }


    }
}
