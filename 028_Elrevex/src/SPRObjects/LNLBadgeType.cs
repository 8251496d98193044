/*
 * Describes a badge type record placed directly under the "LENELOG" root, so its parent id is null
 * and its id is the plain ID. Most settings are nullable, so a record can leave them unset.
 */
using Newtonsoft.Json;
using SharpUtils;
using System;
using CfgObjects;

namespace SPRObjects
{
  [LNLTypeName ("Lnl_BadgeType")]
  public class LNLBadgeType : LNLDeviceBaseCfg, ILNLIDObjectBase
  {
    public int? BadgeIDAllocationType { get; set; }

    public bool? BadgeIDAllowEdit { get; set; }

    public int? BadgeTypeClass { get; set; }

    public int? DefaultAccessGroup { get; set; }

    public DateTime? DefaultDeactivationDate { get; set; }

    public int? DefaultDeactivationDateType { get; set; }

    public int? FirstIssueCode { get; set; }

    public int ID { get; set; }

    public bool? IsDisposable { get; set; }

    /// <summary>
    /// Newtonsoft.Json drops Name from serialized output when it is null instead of writing a null
    /// value.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    public bool? UseLatestBadgeDeactivationDate { get; set; }

    public bool? UseMobileCredential { get; set; }

    internal override string ElrevexName { get { return Name; } }
    /// <summary>
    /// ID 4 gives "4"; no panel or parent part is added.
    /// </summary>
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { return null; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_BADGE_TYPE";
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
