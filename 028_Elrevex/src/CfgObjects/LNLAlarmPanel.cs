/*
 * Describes an alarm panel record placed under a panel, with an id made of the panel and alarm
 * panel numbers joined by a dot.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_AlarmPanel")]
  public class LNLAlarmPanel : LNLDeviceBaseCfg
  {
    public int ControlType { get; set;}

    public int ID { get; set; }

    public string Name { get; set; }

    public int PanelID { get; set; }

    internal override string ElrevexName { get { return Name; } }
    internal override string ElrevexID
    {
      // PanelID 3 and ID 4 give "3.4", the same value alarm inputs and outputs return as their
      // parent id.
      get { return string.Format ("{0}.{1}", PanelID, ID); }
    }

    internal override string ElrevexParentID
    {
      get { return PanelID.ToString (); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_ALARM_PANEL";
      }
    }

    internal override string IntellectCoreParentType
    {
      get
      {
        return "LENELOG_PANEL";
      }
    }
  }
}
