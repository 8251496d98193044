/*
 * Describes a logical sub-device that sits under a logical device. It has a three-part dotted id
 * whose first two parts are its parent's id.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_LogicalSubDevice")]
  public class LNLLogicalSubDevice : LNLDeviceBaseCfg
  {
    public int DeviceID { get; set; }
    public int ID { get; set; }
    public int SourceID { get; set; }

    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    /// <summary>
    /// SourceID 2, DeviceID 5 and ID 1 give "2.5.1"; dropping the last part gives the parent id.
    /// </summary>
    internal override string ElrevexID { get { return string.Format ("{0}.{1}.{2}", SourceID, DeviceID, ID); } }

    internal override string ElrevexParentID
    {
      // Gives "2.5" for the example above, which matches LNLLogicalDevice.ElrevexID for SourceID 2
      // and ID 5.
      get { return string.Format ("{0}.{1}", SourceID, DeviceID); }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_LOGICAL_SUB_DEVICE";
      }
    }

    internal override string IntellectCoreParentType
    {
      get
      {
        return "LENELOG_LOGICAL_DEVICE";
      }
    }
  }
}
