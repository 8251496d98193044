/*
 * Describes an alarm input record as a node under its alarm panel. Its dotted ids are built from
 * the panel, alarm panel and input ids, so its parent id equals the alarm panel's own id.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_AlarmInput")]
  public class LNLAlarmInput : LNLDeviceBaseCfg
  {
    public int AlarmPanelID { get; set; }

    public string HostName { get; set; }

    public int ID { get; set; }

    public int InputID { get; set; }

    public string Name { get; set; }

    public int PanelID { get; set; }

    internal override string ElrevexName { get { return Name; } }

    internal override string ElrevexID
    {
      // Joins the three ids with dots, so PanelID 3, AlarmPanelID 4 and ID 7 give "3.4.7"; InputID
      // is not part of it.
      get { return string.Format ("{0}.{1}.{2}", PanelID, AlarmPanelID, ID); }
    }

    internal override string ElrevexParentID
    {
      // Gives "3.4" for the example above: the owning alarm panel's ElrevexID.
      get { return string.Format ("{0}.{1}", PanelID, AlarmPanelID); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_ALARM_INPUT";
      }
    }

    internal override string IntellectCoreParentType
    {
      get
      {
        return "LENELOG_ALARM_PANEL";
      }
    }
  }
}
