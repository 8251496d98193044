/*
 * Describes a logical device placed under the panel given by SourceID, with an id made of the
 * source and device ids joined by a dot.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_LogicalDevice")]
  public class LNLLogicalDevice : LNLDeviceBaseCfg
  {
    public int ID { get; set; }
    public int SourceID { get; set; }

    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    /// <summary>
    /// SourceID 2 and ID 5 give "2.5", which is the value logical sub-devices return as their
    /// parent id.
    /// </summary>
    internal override string ElrevexID { get { return string.Format ("{0}.{1}", SourceID, ID); } }

    internal override string ElrevexParentID
    {
      // Only the source number, matching the panel's ElrevexID.
      get { return SourceID.ToString (); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_LOGICAL_DEVICE";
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
