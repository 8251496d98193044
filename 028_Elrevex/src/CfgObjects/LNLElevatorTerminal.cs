/*
 * Describes an elevator terminal placed under a panel. Its id joins the panel and terminal ids
 * with a dot, and its parent id is the panel number alone.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_ElevatorTerminal")]
  public class LNLElevatorTerminal : LNLDeviceBaseCfg
  {
    public int ID { get; set; }
    public int IPAddress { get; set; }
    public int PanelID { get; set; }

    public string Hostname { get; set; }
    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    /// <summary>
    /// PanelID 3 and ID 8 give "3.8"; IPAddress and Hostname play no part in the id.
    /// </summary>
    internal override string ElrevexID { get { return string.Format ("{0}.{1}", PanelID, ID); } }

    internal override string ElrevexParentID
    {
      // Equals the panel's ElrevexID, for example "3".
      get { return PanelID.ToString (); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_ELEVATOR_TERMINAL";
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
