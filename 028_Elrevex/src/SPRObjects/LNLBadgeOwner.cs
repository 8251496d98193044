/*
 * Pairs a badge with a person as two strings: the badge becomes the id and the person becomes the
 * parent id, both returned unchanged.
 */
using System;
using CfgObjects;

namespace SPRObjects
{
  [LNLTypeName ("Lnl_BadgeOwner")]
  public class LNLBadgeOwner : LNLBaseCfg
  {
    public string Badge { get; set; }

    public string Person { get; set; }

    internal override string ElrevexName
    {
      get { throw new NotImplementedException (); }
    }

    internal override string ElrevexID { get { return Badge; } }

    internal override string ElrevexParentID { get { return Person; } }
  }
}
