/*
 * Reads and writes one device model's system parameters by translating between device parameter
 * ids and named object settings. GetUpdateParamsDictionary turns a parameter list read from the
 * device into a name-to-value dictionary. getCfgNative goes the other way: it builds the desired
 * values from ItvParams and merges them into the device's current list. Both directions use the
 * same sixteen names, so a value read under one name is written back under that same name. Root's
 * device search also calls the static mapping for the Quasar, UniPass_Pro and UniPass_Pro_2 types.
 */
using System.Collections.Generic;

using static TorlaRel.DeviceSDK;
using static TorlaRel.QuasarParams;

namespace QuadeDor
{
    class Quasar : Controller
    {
        public Quasar(ITV.Misc.Msg prms) : base(prms) { }

        /// <summary>
        /// Delegates to the static mapping so that the instance path and Root's discovery path
        /// produce identical dictionaries.
        /// </summary>
        internal override Dictionary<string, object> GetUpdateParamsDictionaryNative(List<DSDK_SYS_PARAMETER> sysParams)
        {
            return GetUpdateParamsDictionary(sysParams);
        }

        /// <summary>
        /// Builds sixteen entries (acs_mode, direction, three matching settings, relay timeout and
        /// five settings for each of two Wiegand channels), boxing each device value as object; the
        /// keys must stay equal to the names getCfgNative reads so a round trip keeps each setting
        /// in its own slot.
        /// </summary>
        internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
        {
            return new Dictionary<string, object>()
            {
                { "acs_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WORK_MODE).value },
                { "direction", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_DIRECTION).value },

                { "matching_lvl", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_MATCHING_LEVEL).value },
                { "math_type", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_MATH_TYPE).value},
                { "system_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_MODE).value},

                { "relay_out_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_INTERVAL).value },

                { "wgnd0_direction", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND0_DIRECTION).value },
                { "wgnd0_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND0_MODE).value },
                { "wgnd0_pulse", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND0_PULSE).value },
                { "wgnd0_interval", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND0_INTERVAL).value },
                { "wgnd0_type", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND0_TYPE).value },
                { "wgnd1_direction", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND1_DIRECTION).value },
                { "wgnd1_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND1_MODE).value },
                { "wgnd1_pulse", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND1_PULSE).value },
                { "wgnd1_interval", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND1_INTERVAL).value },
                { "wgnd1_type", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND1_TYPE).value }
            };
        }

        /// <summary>
        /// List.Find returns the first element whose id equals the key cast to uint, or the default
        /// of the element type when no element matches, for example when the list is empty.
        /// </summary>
        private static DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams, SystemParametersKeys id)
        {
            return sysParams.Find((x) => x.id == (uint)id);
        }

        /// <summary>
        /// Merges the configured values into currentParams in place and returns that same list when
        /// something differs, or null when the device already holds every value.
        /// </summary>
        protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
        {
            // Set when at least one entry is replaced; it alone decides between returning the list
            // and returning null.
            bool isParamChanged = false;

            List<DSDK_SYS_PARAMETER> newSysParams = new List<DSDK_SYS_PARAMETER>
            {
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WORK_MODE, value = (uint)ItvParams.GetParamAsInt32("acs_mode") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_DIRECTION, value = (uint)ItvParams.GetParamAsInt32("direction") },

                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_MATCHING_LEVEL, value = (uint)ItvParams.GetParamAsInt32("matching_lvl") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_MATH_TYPE, value = (uint)ItvParams.GetParamAsInt32("math_type") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_IDENT_MODE, value = (uint)ItvParams.GetParamAsInt32("system_mode") },

                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_RELAY_INTERVAL, value = (uint)ItvParams.GetParamAsInt32("relay_out_timeout") },

                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND0_DIRECTION, value = (uint)ItvParams.GetParamAsInt32("wgnd0_direction") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND0_MODE, value = (uint)ItvParams.GetParamAsInt32("wgnd0_mode") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND0_PULSE, value = (uint)ItvParams.GetParamAsInt32("wgnd0_pulse") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND0_INTERVAL, value = (uint)ItvParams.GetParamAsInt32("wgnd0_interval") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND0_TYPE, value = (uint)ItvParams.GetParamAsInt32("wgnd0_type") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND1_DIRECTION, value = (uint)ItvParams.GetParamAsInt32("wgnd1_direction") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND1_MODE, value = (uint)ItvParams.GetParamAsInt32("wgnd1_mode") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND1_PULSE, value = (uint)ItvParams.GetParamAsInt32("wgnd1_pulse") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND1_INTERVAL, value = (uint)ItvParams.GetParamAsInt32("wgnd1_interval") },
                new DSDK_SYS_PARAMETER() { id = (uint)SystemParametersKeys.SYS_KEY_WIEGAND1_TYPE, value = (uint)ItvParams.GetParamAsInt32("wgnd1_type") },
            };

            // Each desired entry replaces the current one only when the values differ. For
            // example, a current acs_mode of 0 and a configured acs_mode of 1 replaces that entry
            // and sets the flag. Every id built above must already exist in currentParams:
            // FindIndex returns -1 for a missing id, and indexing with -1 throws
            // ArgumentOutOfRangeException.
            foreach (var parameter in newSysParams)
            {
                int index = currentParams.FindIndex(p => p.id == parameter.id);
                if (currentParams[index].value != parameter.value)
                {
                    currentParams[index] = parameter;
                    isParamChanged = true;
                }
            }

            // Nothing differs, so the write is refused, the user is told, and null tells the
            // caller there is nothing to send.
            if (!isParamChanged)
            {
                SendSysMessage(QuadeDor.dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
                return null;
            }

            return currentParams;
        }
        /// <summary>
        /// Reports no I/O events, so the event list is always empty.
        /// </summary>
        protected override List<DSDK_IO_EVENT> getIoEventNative()
        {
            return new List<DSDK_IO_EVENT>();
        }
        /// <summary>
        /// Leaves paramList untouched.
        /// </summary>
        protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
        {
        }
    }
}
