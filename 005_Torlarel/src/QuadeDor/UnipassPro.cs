/*
 * Controller node that maps the card number length system parameter to and from the "card_length"
 * setting and clears the CRACKED alarm state on request. getCfgNative merges the configured value
 * into the parameter list read from the device and returns the whole list. When nothing differs,
 * it sends a system message and returns null instead. The older I/O event hooks are left empty.
 */
using TorlaRel;
using static TorlaRel.DeviceSDK;
using static TorlaRel.UniPassProParams;
using ITV.Misc;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    internal class UnipassPro : Controller
    {
        public UnipassPro(Msg prms) : base(prms)
        {
        }

        #region : Methods :
        #region functions for SDK 6.6+
        /// <summary>
        /// Reports the device's card length under the "card_length" key.
        /// </summary>
        internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER >sysParams)
        {
            return new Dictionary<string, object>()
            {
                {"card_length", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CARD_NUMBER_LENGTH).value}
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

        #region : Part ICore interface :
        /// <summary>
        /// Does nothing unless CRACKED was present. If removing it empties the state list, the link
        /// state is added back, so the node still reports LINK_OK or LINK_LOST.
        /// </summary>
        private void handleAlarm()
        {
            if(this._currentStates.Remove("CRACKED"))
            {
                if(this._currentStates.Count == 0)
                {
                    // A null _link counts as lost.
                    this._currentStates.Add(_link.HasValue && _link.Value ? "LINK_OK" : "LINK_LOST");
                }
                TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, this._currentStates.ToArray()));
                SendSysMessage(dorranor_run.Properties.Resources.UnipassAlarmHandled);
            }
        }

        protected override void onMessage(ITV.Misc.Msg message)
        {
            switch (message.Action)
            {
                case "HANDLE_ALARM":
                    {
                        handleAlarm();
                        break;
                    }
                default:
                    base.onMessage(message);
                    break;
            }
        }
        #endregion

        #region : External (controllerLinks) SDK based actions :
        #region functions for SDK 6.6+
        protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
        {
            bool isChanged = false;
            List<DSDK_SYS_PARAMETER> itvValues = new List<DSDK_SYS_PARAMETER>
            {
                new DSDK_SYS_PARAMETER {id = (uint)SystemParametersKeys.SYS_KEY_CARD_NUMBER_LENGTH, value = (uint)ItvParams.GetParamAsInt32("card_length")}
            };

            // Each configured id must already be in currentParams; an absent id makes FindIndex
            // return -1 and the indexer throw. Differing entries are replaced in place, so the
            // caller's list is changed.
            foreach (DSDK_SYS_PARAMETER parameter in itvValues)
            {
                var index = currentParams.FindIndex(p => p.id == parameter.id);

                if (currentParams[index].value != parameter.value)
                {
                    currentParams[index] = parameter;
                    isChanged = true;
                }
            }

            // Returning null signals that the device already holds every configured value.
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
        /// I/O events aren't used here: reading gives an empty list and setIoEvents leaves
        /// paramList unchanged.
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
