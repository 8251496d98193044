/*
 * Describes an event type record keyed by ID and named by its Description.
 */
using Newtonsoft.Json;
using System;

namespace CfgObjects
{
  [LNLTypeName ("Lnl_EventType")]
  public class LNLEventType : LNLBaseCfg
  {
    /// <summary>
    /// Newtonsoft.Json leaves Description out of serialized output when it is null.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string Description { get; set; }

    [LNLKey]
    public int ID { get; set; }

    internal override string ElrevexName { get { return Description; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { throw new NotImplementedException (); }
    }
  }
}
