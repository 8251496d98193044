/*
 * Describes an area record that hangs directly off the root, so its id is the plain ID and it has
 * no parent id.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_Area")]
  public class LNLArea : LNLDeviceBaseCfg
  {
    public int AreaType { get; set; }

    public int ID { get; set; }

    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      // Null here goes together with the "LENELOG" parent type declared below.
      get { return null; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_AREA";
      }
    }

    internal override string IntellectCoreParentType
    {
      get
      {
        return "LENELOG";
      }
    }
  }
}
