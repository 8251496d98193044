/*
 * Base for inputs addressed by a unit type and unit number that subclasses supply. FillCfgCmds
 * adds a zone-to-IV link command for the input. ProcessReport turns SDK events into ACTIVATED or
 * DEACTIVATED messages and keeps a single current state string, which InputBase.Activated reads.
 */
using System;
using System.Collections.Generic;
using static QuadeDor.SDK;
using ITV.Misc;
using System.Resources;
using System.Linq;
using AplSDKCntrs;
namespace QuadeDor {
  abstract class SVInputBase : InputBase, IReportObject {
    internal SVInputBase(Msg msg) : base(msg) {
    }

    internal abstract byte UNumber { get; }
    internal abstract LUNs UType { get; }

    public override int GetMaxCount() {
      return 3;
    }

    internal void FillCfgCmds(List<AplZoneToIVLinkCmd> ivLinkCmds) {
      // An IV number of 255 leaves the list unchanged, so no link command is added for this input.
      Tuple<byte, byte> ivAndTerm = Utils.GetIVAndTerm(this);
      if(ivAndTerm.Item1 == 255)
        return;

      ivLinkCmds.Add(new AplZoneToIVLinkCmd {
        IVNumber = ivAndTerm.Item1,
        IVTerm = ivAndTerm.Item2,
        ZoneUType = (byte)this.UType,
        ZoneUNumber = this.UNumber,
        ZoneNumber = this.Number,
        OpCode1 = getParamByte("op1"),
        OpCode2 = getParamByte("op2"),
        OpCode3 = getParamByte("op3"),
        OpCode4 = getParamByte("op4")
      });
    }

    public void ProcessReport(AplSDKCntrs.AplEvent ev) {
      // For example, a status of 5 becomes "STATE05".
      string statusCommand = string.Format("STATE{0:X2}", ev.NewStatus);
      // A repeated report of the status already held sends nothing.
      if(_currentStates.Count == 0 || !_currentStates.Contains(statusCommand)) {
        // Only SecureOK sends DEACTIVATED and only these three alarms send ACTIVATED. Other
        // statuses, including some that InputBase counts as active, send no message but still
        // replace the state below.
        switch((InputStates)ev.NewStatus) {
          case InputStates.SecureOK:
            base.SendMessage("DEACTIVATED", "");
            break;
          case InputStates.AlarmOS:
          case InputStates.AlarmHWF:
          case InputStates.AlarmLE:
            base.SendMessage("ACTIVATED", "");
            break;
          default:
            break;
        }

        // Replaces all held states with just this one before publishing them.
        _currentStates = new List<string>() { statusCommand };
        sendStates();
      }
    }
  }
}
