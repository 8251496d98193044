/*
 * Device controller that maps device system parameters to named settings and back, handles an
 * alarm-reset message, and maps sub-terminal serials to external reader slots. getCfgNative merges
 * the configured values into the device's current parameter list, and returns null when nothing
 * would change. The IO event hooks return an empty list or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaRel;
using static TorlaRel.DeviceSDK;
using ITV.AppSetting;
using static TorlaRel.UniPass2Params;
using ITV.Misc;
using SharpUtils;
using ExecutiveModule;
using QuadeDor.dorranor_run.Properties;

namespace QuadeDor
{
    internal class UniPass : Controller
    {
        public UniPass(Msg prms) : base(prms) { }

        internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
        {
            // Missing keys are not checked: List.Find yields the element type's default when no id
            // matches.
            return new Dictionary<string, object>
                    {
                        { "users_max", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_USER_MAX).value},
                        { "palms_max", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TEMPLATE_MAX).value},
                        { "u_palms_count", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TEMPLATES_PER_USER_MAX).value},
                        { "no_req_time", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_PING_LIVE_MAX).value },
                        { "acs_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WORK_MODEL).value},
                        { "system_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_MODE).value}
                    };
        }
        internal override Dictionary<string, object> GetUpdateParamsDictionaryNative(List<DSDK_SYS_PARAMETER> sysParams)
        {
            return GetUpdateParamsDictionary(sysParams);
        }
        private static DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams, SystemParametersKeys id)
        {
            return sysParams.Find(x => x.id == (uint)id);
        }
        private void handleAlarm()
        {
            // Runs only when CRACKED was one of the current states. If removing it leaves no
            // state, a link state is added from _link, where an unset _link counts as lost. The
            // new state set is then sent to the core, followed by a system message.
            if (_currentStates.Remove("CRACKED"))
            {
                if (_currentStates.Count == 0)
                {
                    _currentStates.Add(_link.HasValue && _link.Value ? "LINK_OK" : "LINK_LOST");
                }
                TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, _currentStates.ToArray()));
                SendSysMessage(Resources.UnipassAlarmHandled);
            }
        }
        protected override void onMessage(Msg message)
        {
            if (message.Action == "HANDLE_ALARM")
            {
                handleAlarm();
            }
            else
            {
                base.onMessage(message);
            }
        }
        protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
        {
            bool changeFlag = false;

            // Only these four keys are written back; the user and template maximums are read in
            // GetUpdateParamsDictionary but are not set here. A negative setting wraps around when
            // cast to uint.
            List<DSDK_SYS_PARAMETER> _Params = new List<DSDK_SYS_PARAMETER>
            {
                new DSDK_SYS_PARAMETER { id = (uint)SystemParametersKeys.SYS_KEY_TEMPLATES_PER_USER_MAX, value = (uint)ItvParams.GetParamAsInt32("u_palms_count") },
                new DSDK_SYS_PARAMETER { id = (uint)SystemParametersKeys.SYS_KEY_PING_LIVE_MAX, value = (uint)ItvParams.GetParamAsInt32("no_req_time")},
                new DSDK_SYS_PARAMETER { id = (uint)SystemParametersKeys.SYS_KEY_WORK_MODEL, value = (uint)ItvParams.GetParamAsInt32("acs_mode")},
                new DSDK_SYS_PARAMETER { id = (uint)SystemParametersKeys.SYS_KEY_IDENT_MODE, value = (uint)ItvParams.GetParamAsInt32("system_mode") }
            };
            int i;
            foreach (DSDK_SYS_PARAMETER parameter in _Params)
            {
                // Each key must already be in currentParams, because FindIndex returns -1
                // otherwise and the indexer throws. Entries that differ are replaced in the
                // caller's own list.
                i = currentParams.FindIndex(p => p.id == parameter.id);
                if (currentParams[i].value != parameter.value)
                {
                    currentParams[i] = parameter;
                    changeFlag = true;
                }
            }

            // When every value already matches, a system message is sent and null is returned
            // instead of the list.
            if (!changeFlag)
            {

                SendSysMessage(Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
                return null;
            }
            return currentParams;
        }
        internal override FindReaderResults FindReader(uint serial)
        {
            // The position in the serial list decides the slot: index 0 is the first external
            // reader and index 1 the second. A serial not in the list (-1), or at a later
            // position, goes to the base lookup.
            switch (_subTerminalSerials.ToList().IndexOf(serial))
            {
                case 0:
                    return FindReaderResults.ExternalFirst;
                case 1:
                    return FindReaderResults.ExternalSecond;
                default:
                    return base.FindReader(serial);
            }
        }
        protected override List<DSDK_IO_EVENT> getIoEventNative()
        {
            return new List<DSDK_IO_EVENT>();
        }
        protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
        {

        }
    }
}
