/*
 * Manages a group of linked inputs. Links come from the LINKS.input_type and LINKS.input_id
 * parameters and are resolved to inputs under the AAN parent. From these inputs the class builds a
 * zone-group config command, which mask messages send. Event reports store the mask level, publish
 * it as an analog value when it changes, and recompute a single state from the mask level and
 * whether any linked input is activated. Links are re-resolved when inits arrive, when params
 * change, and before each config command is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AplSDKCntrs;
using ITV.Misc;
using System.Resources;
using QuadeDor.apl2_run.Properties;
using SharpUtils;
using static QuadeDor.SDK;

namespace QuadeDor {
  class ZoneGroup : AplTreeBase, IAplNumbered, IReportObject {
    /// <summary>
    /// Stays null until the first report, and UpdateStates does nothing while it is null.
    /// </summary>
    byte? _lastMaskLevel;
    List<InputBase> _linkedInputs;

    internal ZoneGroup(Msg msg)
      : base(msg) {
      _lastMaskLevel = null;
      _linkedInputs = new List<InputBase>();
      // Links are resolved again once inits arrive, since the inputs may only exist then.
      Root.OnInitsReceived += onInitsReceived;
    }

    void onInitsReceived(object sender, EventArgs e) {
      updateLinkedInputs();
    }

    #region IReportObject Members

    public void ProcessReport(AplSDKCntrs.AplEvent ev) {
      // Publishes only on the first report or on a change: reports of 3 and then 3 again send a
      // single message.
      if(_lastMaskLevel == null || _lastMaskLevel.Value != ev.NewMaskLevel) {
        _lastMaskLevel = ev.NewMaskLevel;
        // Replaces any earlier analog params with one entry named "Mask level: ".
        Msg m = new Msg(ItvParams.SourceType, ItvParams.SourceId, "ANALOG_PARAMS", string.Empty);
        m.SetParamInt("delete_previous", 1);
        m.SetParamInt("ANALOG.count", 1);
        m.SetParam(string.Format("ANALOG.name.{0}", 0), "Mask level: ");
        m.SetParamInt(string.Format("ANALOG.value.{0}", 0), _lastMaskLevel.Value);
        m.SetParam(string.Format("ANALOG.unit.{0}", 0), string.Empty);
        TreeBase.SendMessage(m);
      }

      // Runs on every report, because the linked inputs' activity can change even when the mask
      // level does not.
      UpdateStates();
    }

    #endregion

    public int GetMaxCount() {
      return 127;
    }

    void updateLinkedInputs() {
      int linksCount = ItvParams.GetParamAsInt32(string.Format("{0}.{1}.count", "LINKS", "input_type"));
      AAN aan = this.GetParent<AAN>();

      // Pairs with a blank type or id, and pairs that match no InputBase under the AAN parent, are
      // dropped, so the list can be shorter than the count.
      _linkedInputs = Enumerable.Range(0, linksCount)
        .Select(x => Tuple.Create(ItvParams.GetParam(string.Format("{0}.{1}.{2}", "LINKS", "input_type", x)), ItvParams.GetParam(string.Format("{0}.{1}.{2}", "LINKS", "input_id", x))))
        .Where(x => !string.IsNullOrWhiteSpace(x.Item1) && !string.IsNullOrWhiteSpace(x.Item2))
        .Select(x => aan.FindFirstChild<InputBase>(c => c.CoreType == x.Item1 && c.CoreId == x.Item2, true))
        .Where(x => x != null)
        .ToList();
    }

    protected override void onSetParams(Msg oldParams) {
      updateLinkedInputs();
    }

    protected override void onMessage(Msg message) {
      byte maskLevel;
      string mainCfgCmdDescription;
      switch(message.Action) {
      case "SET_MASK_LEVEL":
        maskLevel = message.GetParamAsByte("mask_level");
        mainCfgCmdDescription = Resources.ZoneGroupSetLevel;
        break;
      case "MASK":
        // MASK uses level 1 and UNMASK uses level 0.
        maskLevel = 1;
        mainCfgCmdDescription = Resources.ZoneGroupMask;
        break;
      case "UNMASK":
        maskLevel = 0;
        mainCfgCmdDescription = Resources.ZoneGroupUnmask;
        break;
      default:
        return;
      }

      // A SET_MASK_LEVEL above 127 sends nothing; MASK and UNMASK always pass.
      if(maskLevel <= 127)
        GetParent<AAN>().ExecuteAndCheck(getMainCfgCmd(maskLevel), mainCfgCmdDescription);
    }

    /// <summary>
    /// A null level gives UseMaskLevel false and a MaskLevel of 0.
    /// </summary>
    AplMsg getMainCfgCmd(byte? maskLevel) {
      updateLinkedInputs();
      List<AplZoneGroupEntry> zoneDefList = new List<AplZoneGroupEntry>();

      // Caps the list at 200 entries, so EntryNumber, which is the entry's position, stays between
      // 0 and 199 and fits in a byte.
      for(int i = 0; i < _linkedInputs.Count && zoneDefList.Count() < 200; i++) {
        if(_linkedInputs[i] is SVInputBase) {
          SVInputBase input = _linkedInputs[i] as SVInputBase;

          zoneDefList.Add(new AplZoneGroupEntry {
            EntryNumber = (byte)zoneDefList.Count,
            ZoneUType = (byte)input.UType,
            ZoneUNumber = input.UNumber,
            ZoneNumber = input.Number
          });
        } else if(_linkedInputs[i] != null) {
          // Other inputs take their unit type and number from a parent that implements ISDKObject,
          // and are skipped if there is none.
          AplTreeBase parent = _linkedInputs[i].GetParent<AplTreeBase>();

          if(parent != null && parent is ISDKObject) {
            zoneDefList.Add(new AplZoneGroupEntry {
              EntryNumber = (byte)zoneDefList.Count,
              ZoneUType = (byte)(parent as ISDKObject).LUN,
              ZoneUNumber = (parent as ISDKObject).SDKId,
              ZoneNumber = _linkedInputs[i].Number
            });
          }
        }
      }

      return new AplSetZoneGroupCfgCmd {
        GroupNumber = this.getParamByte("number"),
        MaskLevel = maskLevel == null ? (byte)0 : maskLevel.Value,
        UseMaskLevel = maskLevel != null,
        ZonesDefArray = zoneDefList.Cast<object>().ToArray()
      };
    }

    internal List<AplMsg> GetCfgCmds() {
      List<AplMsg> list = new List<AplMsg>();
      // Read as an int and cast to byte, so values above 255 wrap.
      byte maskLevel = (byte)ItvParams.GetParamAsInt32("max_mask_level");
      list.Add(new AplSetMaxMaskLevelCmd {
        GroupNumber = Number,
        MaxMaskLevel = maskLevel
      });

      // A mask_level of "0" means no level is set. Otherwise the stored value is one above the
      // level sent: "3" gives level 2.
      list.Add(getMainCfgCmd(ItvParams.GetParam("mask_level") != "0" ? (byte)(getParamByte("mask_level") - 1) : (byte?)null));
      return list;
    }

    internal void UpdateStates() {
      if(_lastMaskLevel == null)
        return;

      // Disabled or deleted inputs never make the group active.
      bool haveActive = _linkedInputs.Where(i => !i.Disabled && !i.Deleted).Any(i => i.Activated);
      // Level 0 gives the unmasked states and any other level gives the masked ones. For example,
      // level 2 with an activated input gives ACTIVE_MASKED.
      string stateCmd = haveActive ? _lastMaskLevel == 0 ? "ACTIVE_UNMASKED" : "ACTIVE_MASKED" : _lastMaskLevel == 0 ? "UNMASKED" : "MASKED";
      // States are sent only when the computed state differs from the one held.
      if(_currentStates == null || _currentStates.Count == 0 || _currentStates.First() != stateCmd) {
        if(_currentStates == null)
          _currentStates = new List<string>();
        _currentStates.Clear();
        _currentStates.Add(stateCmd);
        sendStates();
      }
    }
  }
}
