/*
 * Describes an intrusion area placed under a panel, with an id made of the panel and area ids
 * joined by a dot.
 */
namespace CfgObjects
{
  [LNLTypeName ("Lnl_IntrusionArea")]
  public class LNLIntrusionArea : LNLDeviceBaseCfg
  {
    public int AreaNumber { get; set; }

    public int AreaType { get; set; }

    public string HostName { get; set; }

    public int ID { get; set; }

    public string Name { get; set; }

    public int PanelID { get; set; }

    internal override string ElrevexName { get { return Name; } }

    internal override string ElrevexID
    {
      // PanelID 3 and ID 2 give "3.2". AreaNumber and AreaType are not part of the id, so two
      // areas with the same AreaNumber still differ by ID.
      get { return string.Format ("{0}.{1}", PanelID, ID); }
    }

    internal override string ElrevexParentID
    {
      // Equals the panel's ElrevexID.
      get { return PanelID.ToString (); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_INTR_AREA";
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
