/*
 * Describes a badge record and turns it into a flat parameter dictionary for the Intellect side.
 * GetIntellectParameters writes a fixed set of keys; it turns each unset nullable value into an
 * empty string, booleans into "1" or "0", and dates into the round-trip "o" format. The badge is
 * placed under its cardholder through PERSONID.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharpUtils;
using System.Collections.Generic;
using System;
using CfgObjects;

namespace SPRObjects
{
  /// <summary>
  /// A badge record. BADGEKEY is the OnGuard key, while ID is the badge number used for ElrevexID.
  /// </summary>
  [LNLTypeName ("Lnl_Badge")]
  public class LNLBadge : LNLBaseCfg
  {
    public DateTime ACTIVATE { get; set; }

    public bool? APBEXEMPT { get; set; }

    /// <summary>
    /// The key field. GetIntellectParameters sends it as "elrevex_id".
    /// </summary>
    [LNLKey]
    public int BADGEKEY { get; set; }

    public DateTime DEACTIVATE { get; set; }

    public bool? DEADBOLT_OVERRIDE { get; set; }

    public bool? DEST_EXEMPT { get; set; }

    public bool? DIRECT_KEY_TOOLKIT { get; set; }

    public int? EMBOSSED { get; set; }

    public bool? EXTEND_STRIKE_HELD { get; set; }

    public int ID { get; set; }

    public int ISSUECODE { get; set; }

    public DateTime? LASTCHANGED { get; set; }

    public DateTime? LASTPRINT { get; set; }

    public bool? PASSAGE_MODE { get; set; }

    public int PERSONID { get; set; }

    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string PIN { get; set; }

    public int? PRINTS { get; set; }

    public int STATUS { get; set; }

    public int TYPE { get; set; }

    public int? USELIMIT { get; set; }

    internal override string ElrevexName { get { throw new NotImplementedException (); } }

    internal override string ElrevexID
    {
      // Uses ID, not BADGEKEY, so the tree id and "elrevex_id" hold different values.
      get { return ID.ToString (); }
    }

    internal override string ElrevexParentID
    {
      // Places the badge under its cardholder. It must match LNLCardholder.ElrevexID, which is ID as
      // text.
      get { return PERSONID.ToString (); }
    }

    /// <summary>
    /// Has the same shape as TryParse methods such as int.TryParse, so those methods can be passed
    /// in directly.
    /// </summary>
    private delegate bool parseFunc<T> (string source, out T result) where T : struct;

    /// <summary>
    /// Reads fieldName from the badge's ExtendedParams, parses it and adds it to source under
    /// jObjName. It adds the value only when parsing succeeds and the result differs from current.
    /// For example, with a current value of 2, a parsed "2" adds nothing, while "3" adds a property
    /// holding 3.
    /// </summary>
    private static void appendField<T> (JObject source, CustomIdentifier badge,
                                        T current, parseFunc<T> parseFunc,
                                        string fieldName, string jObjName) where T : struct
    {
      T res;

      if (!parseFunc (badge.ExtendedParams[fieldName], out res))
        return;

      if (res.Equals (current))
        return;

      source.Add (new JProperty (jObjName, res));
    }

    internal Dictionary<string, object> GetIntellectParameters ()
    {
      // Unset nullable values become "", so a null USELIMIT gives "" and 5 gives "5". PASSAGE_MODE
      // gives "1" for true, "0" for false and "" for null. ACTIVATE and DEACTIVATE are not
      // nullable, so they always give an "o" formatted date.
      return new Dictionary<string, object> () {
        {"badge_type", TYPE},
        {"elrevex_id", BADGEKEY},
        {"issuecode", ISSUECODE},
        {"activate", ACTIVATE.ToString("o")},
        {"status", STATUS},
        {"deactivate", DEACTIVATE.ToString("o")},
        {"embossed", EMBOSSED.HasValue ? EMBOSSED.Value.ToString() : String.Empty},
        {"pin", PIN ?? String.Empty},        
        {"uselimit", USELIMIT.HasValue ? USELIMIT.Value.ToString() : String.Empty},
        {"extend_strike_held", EXTEND_STRIKE_HELD.HasValue ? EXTEND_STRIKE_HELD.Value ? "1" : "0" : String.Empty},
        {"apbexempt", APBEXEMPT.HasValue ? APBEXEMPT.Value ? "1" : "0" : String.Empty},
        {"dest_exempt", DEST_EXEMPT.HasValue ? DEST_EXEMPT.Value ? "1" : "0" : String.Empty},
        {"direct_key_toolkit", DIRECT_KEY_TOOLKIT.HasValue ? DIRECT_KEY_TOOLKIT.Value ? "1" : "0" : String.Empty},
        {"passage_mode", PASSAGE_MODE.HasValue ? PASSAGE_MODE.Value ? "1" : "0" : String.Empty},
        {"deadbolt_override", DEADBOLT_OVERRIDE.HasValue ? DEADBOLT_OVERRIDE.Value ? "1" : "0" : String.Empty},
        {"last_changed", LASTCHANGED.HasValue ? LASTCHANGED.Value.ToString("o") : String.Empty},
        {"last_print", LASTPRINT.HasValue ? LASTPRINT.Value.ToString("o") : String.Empty},
        {"prints", PRINTS.HasValue ? PRINTS.Value.ToString() : String.Empty},
        {"badge_id", ID},
        {"person_id", PERSONID}
      };
    }
  }
}
