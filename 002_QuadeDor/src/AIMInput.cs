/*
 * Describes one input of a reader and does two jobs: it writes its own masking and IV-link
 * settings into reader configuration commands, and it turns controller events for its zone into
 * messages. While building the reader configuration, AIMReader hands the same three command
 * objects to every valid input through FillCfgCmds, and each input writes only the fields for its
 * number. AIMReader also forwards zone events here through ProcessReport. The reported state is
 * kept in _currentStates as a single STATE entry, so a repeated status is not sent again.
 */
using AplSDKCntrs;
using ITV.Misc;
using QuadeDor.apl2_run.Properties;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    internal class AIMInput : InputBase, IReportObject
    {
        internal AIMInput(Msg msg) : base(msg) { }

        public override int GetMaxCount()
        {
            return 7;
        }

        /// <summary>
        /// заполняет настроечные комманды для прибора виденными вход-елементами
        /// </summary>
        /// <param name="rdrCmd">команда параметров считывателя</param>
        /// <param name="maskCmd">команда на масирование входов считывателя</param>
        /// <param name="ivLinkCmds">команда названия входов-приблоков</param>
        internal void FillCfgCmds(AplReaderParamCfgCmd rdrCmd,
            AplReaderAlarmMaskCtrlCmd maskCmd, List<AplZoneToIVLinkCmd> ivLinkCmds)
        {
            bool isMasked = ItvParams.GetParam("masked") == "1";
            bool isTzMasked = !String.IsNullOrEmpty(ItvParams.GetParam("mask_tz"));
            // The time zone index is shifted by 2, the same offset getTzActionCmd in AIMReader
            // adds to its entries. A mask_tz of 1 becomes device time zone 3, and an absent or
            // empty mask_tz gives 0.
            byte tz = (byte)(isTzMasked ? ItvParams.GetParamAsInt32("mask_tz") + 2 : 0);
            // Only inputs 1 to 3 have mask fields on the reader. Any other number leaves both
            // commands untouched and only gets the IV link below.
            switch (Number)
            {
                case 1:
                    maskCmd.ForcedOpenMask = isMasked;
                    rdrCmd.ForceOpenMaskTZ = tz;
                    break;
                case 2:
                    maskCmd.HeldOpenMask = isMasked;
                    rdrCmd.HeldOpenMaskTZ = tz;
                    break;
                case 3:
                    maskCmd.AuxMask = isMasked;
                    rdrCmd.AuxInputMaskTZ = tz;
                    break;
            }

            Tuple<byte, byte> ivInfo = Utils.GetIVAndTerm(this);
            // A link command is added only when the input resolves to an IV number other than 255.
            // Input 4 gets its link with all four operation codes set to 0, and the other inputs
            // take op1 to op4 from their parameters.
            if (ivInfo.Item1 != 255)
            {
                ivLinkCmds.Add(new AplZoneToIVLinkCmd()
                {
                    IVNumber = ivInfo.Item1,
                    IVTerm = ivInfo.Item2,
                    ZoneUType = (byte)SDK.LUNs.LUNReader,
                    ZoneUNumber = GetParent<AIMReader>().SDKId,
                    ZoneNumber = Number,
                    OpCode1 = Number == 4 ? (byte)0 : getParamByte("op1"),
                    OpCode2 = Number == 4 ? (byte)0 : getParamByte("op2"),
                    OpCode3 = Number == 4 ? (byte)0 : getParamByte("op3"),
                    OpCode4 = Number == 4 ? (byte)0 : getParamByte("op4")
                });
            }
        }

        public void ProcessReport(AplEvent ev)
        {
            // ALARM is sent for every event with type 5 and new status 5, unless the subtype is
            // magnetic. This happens before the state tracking below and does not depend on it.
            if (ev.Type == 5
                && ev.NewStatus == 5
                && ev.SubType != (byte)SDK.ReaderSpecificEventTypes.TypeMagnetic)
            {
                SendMessage("ALARM", "");
            }

            // The status is formatted as two hex digits, so status 4 becomes STATE04. Messages and
            // the state broadcast go out only when this differs from the stored state, so a
            // repeated status produces nothing.
            string state = String.Format("STATE{0:X2}", ev.NewStatus);
            if ((_currentStates.Count == 0) || !_currentStates.Contains(state))
            {
                switch (ev.NewStatus)
                {
                    case 4:
                        SendMessage("ACTIVATED", "");
                        break;
                    case 1:
                        SendMessage("DEACTIVATED", "");
                        break;
                    default:
                        break;
                }
                // The list is replaced, not appended to, so after its first event the input
                // reports exactly one STATE entry.
                _currentStates = new List<string>() { state };
                sendStates();
            }
        }
    }
}
