/*
 * Describes a time zone lookup record. Its ID as text is the id that time zone intervals return as
 * their parent id.
 */
using System;
using CfgObjects;

namespace SPRObjects
{
  [LNLTypeName ("Lnl_Timezone")]
  public class LNLTimeZone : LNLBaseCfg
  {
    public int ID { get; set; }

    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { throw new NotImplementedException (); }
    }
  }
}
