/*
 * Describes an alarm output record that sits under an alarm panel. Its dotted ids are built the
 * same way as for alarm inputs, so its parent id lines up with the alarm panel's id.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_AlarmOutput")]
  public class LNLAlarmOutput : LNLDeviceBaseCfg
  {
    public int AlarmPanelID { get; set; }

    public int Duration { get; set; }

    public string HostName { get; set; }

    public int ID { get; set; }

    public string Name { get; set; }

    public int OutputID { get; set; }

    public int PanelID { get; set; }

    internal override string ElrevexName { get { return Name; } }

    internal override string ElrevexID
    {
      // PanelID 3, AlarmPanelID 4 and ID 9 give "3.4.9"; OutputID and Duration play no part in the
      // id.
      get { return string.Format ("{0}.{1}.{2}", PanelID, AlarmPanelID, ID); }
    }

    internal override string ElrevexParentID
    {
      // Gives "3.4" for the example above, which matches LNLAlarmPanel.ElrevexID for PanelID 3 and
      // ID 4.
      get { return string.Format ("{0}.{1}", PanelID, AlarmPanelID); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_ALARM_OUTPUT";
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
