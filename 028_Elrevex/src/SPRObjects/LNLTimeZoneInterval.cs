/*
 * Describes one interval of a time zone: a start and end time, plus flags for the weekdays and the
 * eight holiday types it covers. It is grouped under its time zone by TimezoneID, and its own id
 * is the interval ID as text.
 */
using System;
using CfgObjects;

namespace SPRObjects
{
  [LNLTypeName ("Lnl_TimezoneInterval")]
  public class LNLTimeZoneInterval : LNLBaseCfg
  {
    public DateTime EndTime { get; set; }

    public bool Friday { get; set; }

    public bool HolidayType1 { get; set; }

    public bool HolidayType2 { get; set; }

    public bool HolidayType3 { get; set; }

    public bool HolidayType4 { get; set; }

    public bool HolidayType5 { get; set; }

    public bool HolidayType6 { get; set; }

    public bool HolidayType7 { get; set; }

    public bool HolidayType8 { get; set; }

    public int ID { get; set; }

    public bool Monday { get; set; }

    public bool Saturday { get; set; }

    public DateTime StartTime { get; set; }

    public bool Sunday { get; set; }

    public bool Thursday { get; set; }

    public int TimezoneID { get; set; }

    public bool Tuesday { get; set; }

    public bool Wednesday { get; set; }

    internal override string ElrevexName
    {
      get { throw new NotImplementedException (); }
    }
    internal override string ElrevexID
    {
      // Uses ID alone, not combined with TimezoneID, so ID 7 gives "7" whichever time zone the
      // interval belongs to.
      get { return ID.ToString (); }
    }

    internal override string ElrevexParentID
    {
      // Must match LNLTimeZone.ElrevexID, which is the plain time zone ID as text.
      get { return TimezoneID.ToString (); }
    }
  }
}
