/*
 * Describes an event subtype definition as a flat lookup record keyed by ID, named by its
 * Description and with no parent.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_EventSubtypeDefinition")]
  public class LNLEventSubtypeDefinition : LNLBaseCfg
  {
    public int Category { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// ID is the key field; TypeID and SubtypeID are kept only as plain data.
    /// </summary>
    [LNLKey]
    public int ID { get; set; }

    public int SubtypeID { get; set; }

    public int SupportParameters { get; set; }

    public int TypeID { get; set; }

    internal override string ElrevexName { get { return Description; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { return null; }
    }
  }
}
