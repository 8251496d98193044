/*
 * Describes a badge status lookup entry; its numeric ID as text is the id and Name is its display
 * name.
 */
using System;
using CfgObjects;

namespace SPRObjects
{
  [LNLTypeName ("Lnl_BadgeStatus")]
  public class LNLBadgeStatus : LNLBaseCfg, ILNLIDObjectBase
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
