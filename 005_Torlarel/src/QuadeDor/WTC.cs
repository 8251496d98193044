/*
 * Controller node that reports six device system parameters as node settings and writes four of
 * them back. getCfgNative overwrites templates per user, ping time, identification type and
 * identification mode with the configured values. When all of them already match, it sends a
 * system message and returns null. The user and template maximums are only reported, not written
 * here. The older I/O event hooks are left empty.
 */
using TorlaRel;
using static TorlaRel.DeviceSDK;
using static TorlaRel.PVWTC2Params;
using ITV.Misc;
using SharpUtils;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    internal class WTC : Controller
    {
        public WTC(Msg prms) : base(prms)
        {
        }

        #region : Methods :
        #region functions for SDK 6.6+
        /// <summary>
        /// Keys are the node setting names, and values are the raw uint values taken from the
        /// device list.
        /// </summary>
        internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
        {
            return new Dictionary<string, object>()
            {
                {"users_max", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_USER_MAX).value},
                {"palms_max", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TEMPLATE_MAX).value},
                {"u_palms_count", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TEMPLATES_PER_USER_MAX).value},
                {"no_req_time", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_PING_LIVE_MAX).value},
                { "acs_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_TYPE).value},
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
        #endregion
        #endregion

        #region : External (controllerLinks) SDK based actions :
        #region functions for SDK 6.6+
        /// <summary>
        /// All four values come from ItvParams cast from Int32 to uint, so a negative setting wraps
        /// to a large value.
        /// </summary>
        protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
        {
            bool isChanged = false;
            List<DSDK_SYS_PARAMETER> itvValues = new List<DSDK_SYS_PARAMETER>
            {
                new DSDK_SYS_PARAMETER {id = (uint)SystemParametersKeys.SYS_KEY_TEMPLATES_PER_USER_MAX, value = (uint)ItvParams.GetParamAsInt32("u_palms_count")},
                new DSDK_SYS_PARAMETER {id = (uint)SystemParametersKeys.SYS_KEY_PING_LIVE_MAX, value = (uint)ItvParams.GetParamAsInt32("no_req_time")},
                new DSDK_SYS_PARAMETER {id = (uint)SystemParametersKeys.SYS_KEY_IDENT_TYPE, value = (uint)ItvParams.GetParamAsInt32("acs_mode")},
                new DSDK_SYS_PARAMETER {id = (uint)SystemParametersKeys.SYS_KEY_IDENT_MODE, value = (uint)ItvParams.GetParamAsInt32("system_mode")}
            };

            // Each id must already exist in currentParams, since a missing one makes FindIndex
            // return -1 and the indexer throw; changed entries are replaced in the caller's list
            // itself.
            foreach (DSDK_SYS_PARAMETER parameter in itvValues)
            {
                var index = currentParams.FindIndex(p => p.id == parameter.id);

                if (currentParams[index].value != parameter.value)
                {
                    currentParams[index] = parameter;
                    isChanged = true;
                }
            }

            // One differing value is enough to return the whole list; null means nothing differs.
            if (!isChanged)
            {
                SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
                return null;
            }
            return currentParams;
        }
        
        #endregion

        #region functions for SDK[from 6.3 to 6.5]
        /// <summary>
        /// I/O events are unused: reading yields an empty list and setIoEvents changes nothing.
        /// </summary>
        protected override List<DSDK_IO_EVENT> getIoEventNative()
        {
            return new List<DSDK_IO_EVENT>();
        }

        protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
        {
        }
        #endregion
        #endregion
    }
}
