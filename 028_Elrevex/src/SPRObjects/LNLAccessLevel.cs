/*
 * Declares the access level records: a small name-and-request-flag pair, the access level itself
 * keyed by ID, and two assignment records that link an access level to a reader or to a badge.
 * Both assignment records return the access level's ID as their parent id, so they group under the
 * level whose ElrevexID is that same number.
 */
using System;
using CfgObjects;

namespace SPRObjects
{
  /// <summary>
  /// Plain holder of an access level name and its request flag; the constructor sets both, and the
  /// private setters keep them fixed for outside code.
  /// </summary>
  internal class LNLAccessLevelProp
  {
    public bool AvailableForRequest { get; private set; }
    public string Name { get; private set; }

    /// <summary>
    /// afr defaults to false, so passing only a name gives a level that is not available for
    /// request.
    /// </summary>
    internal LNLAccessLevelProp (string name, bool afr = false)
    {
      Name = name;
      AvailableForRequest = afr;
    }
  }

  [LNLTypeName ("Lnl_AccessLevel")]
  public class LNLAccessLevel : LNLBaseCfg
  {
    public bool AvailableForRequest { get; set;}

    /// <summary>
    /// These flags are nullable and can be left unset, unlike AvailableForRequest, which is always
    /// true or false.
    /// </summary>
    public bool? DownloadToIntelligentReaders { get; set; }

    public bool? FirstCardUnlock { get; set; }

    public bool? HasCommandAuthority { get; set; }

    [LNLKey]
    public int ID { get; set; }

    public string Name { get; set; }

    internal override string ElrevexName { get { return Name; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { throw new NotImplementedException (); }
    }
  }

  /// <summary>
  /// Links an access level to a reader and a time zone, carrying both the id and the name for each
  /// of the three.
  /// </summary>
  [LNLTypeName ("Lnl_AccessLevelReaderAssignment")]
  public class LNLAccessLevelReaderAssignment : LNLBaseCfg
  {
    public int AccessLevelID { get; set; }

    public string AccessLevelName { get; set; }

    public bool AvailableForRequest { get; set; }

    public int PanelID { get; set; }

    public string ReaderFriendlyName { get; set; }

    public int ReaderID { get; set; }

    public string ReaderName { get; set; }

    public int TimezoneID { get; set; }

    public string TimezoneName { get; set; }

    internal override string ElrevexName
    {
      get { throw new NotImplementedException (); }
    }
    internal override string ElrevexID
    {
      get { throw new NotImplementedException (); }
    }

    /// <summary>
    /// The parent is the owning access level, so the parent id equals that level's ElrevexID, for
    /// example AccessLevelID 12 gives "12".
    /// </summary>
    internal override string ElrevexParentID
    {
      get { return AccessLevelID.ToString (); }
    }
  }

  /// <summary>
  /// Links an access level to a badge, with optional Activate and Deactivate dates. BadgeKey is the
  /// key field, and the registered type name is "Lnl_AccessLevelAssignment".
  /// </summary>
  [LNLTypeName ("Lnl_AccessLevelAssignment")]
  public class LNLAccessLevelBadgeAssignment : LNLBaseCfg
  {
    public int AccessLevelID { get; set; }

    public DateTime? Activate { get; set;}

    [LNLKey]
    public int BadgeKey { get; set; }

    public DateTime? Deactivate { get; set; }

    internal override string ElrevexName
    {
      get { throw new NotImplementedException (); }
    }
    internal override string ElrevexID
    {
      get { throw new NotImplementedException (); }
    }

    internal override string ElrevexParentID
    {
      // AccessLevelID 12 gives "12", which is the ElrevexID of that access level.
      get { return AccessLevelID.ToString (); }
    }
  }
}
