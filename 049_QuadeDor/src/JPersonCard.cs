/*
 * Turns one card of a user into a JSON card record, deriving its active and anti-passback flags,
 * its validity dates and one access level. The access level comes from the user's flags or from
 * levelsSync, which maps the user's level ids to the values written into AccesslevelLID. Two
 * negative sentinels, for no access and for full access, can appear either as map values or as
 * direct results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SharpUtils;

namespace QuadeDor
{
    internal class JCardData
    {
        [JsonProperty(PropertyName = "LID")]
        internal string LID { get; set; }
        [JsonProperty(PropertyName = "Active")]
        internal string Active { get; set; }
        [JsonProperty(PropertyName = "AntiPassBack")]
        internal string AntiPassBack { get; set; }
        [JsonProperty(PropertyName = "Lost")]
        internal string Lost { get; set; }
        [JsonProperty(PropertyName = "AccesslevelLID")]
        internal int AccesslevelLID { get; set; }
        [JsonProperty(PropertyName = "OwnerGID")]
        internal string OwnerGID { get; set; }
        [JsonProperty(PropertyName = "StartDate")]
        internal string StartDate { get; set; }
        [JsonProperty(PropertyName = "EndDate")]
        internal string EndDate { get; set; }
    }

    internal class JPersonCard
    {
        private const int ACCESS_LEVEL_NOWHERE = -100;
        private const int ACCESS_LEVEL_EVERYWHERE = -10;

        internal JPersonCard(string card, User pers, bool delete, Dictionary<int, int> levelsSync)
        {
            Card = new JCardData();
            Card.LID = card;
            // The | is a plain boolean OR and binds tighter than ?:, so either a blocked user or a
            // delete request yields "False".
            Card.Active = pers.IsBlocked | delete ? "False" : "True";
            Card.AntiPassBack = pers.IsApb ? "True" : "False";
            Card.Lost = "False";
            if (pers.IsNeverLevel | delete)
            {
                Card.AccesslevelLID = ACCESS_LEVEL_NOWHERE;
            }
            else if (pers.IsAlwaysLevel)
            {
                Card.AccesslevelLID = ACCESS_LEVEL_EVERYWHERE;
            }
            else if (levelsSync != null)
            {
                // Precedence among the user's levels: any level mapped to NOWHERE wins, then any
                // level mapped to EVERYWHERE, otherwise the first level that is a key in the map.
                // Unmapped levels read as 0 and match neither sentinel. Example with no user flags
                // set: levels [3, 7] and map {3: 5, 7: -10} give -10.
                var personLevelIds = pers.ActiveLevelIds.ToList();
                if (personLevelIds.Count <= 0)
                {
                    Card.AccesslevelLID = ACCESS_LEVEL_NOWHERE;
                }
                else if (personLevelIds.Exists(l => levelsSync.GetValueWithDefault(l, 0) == ACCESS_LEVEL_NOWHERE))
                {
                    Card.AccesslevelLID = ACCESS_LEVEL_NOWHERE;
                }
                else if (personLevelIds.Exists(l => levelsSync.GetValueWithDefault(l, 0) == ACCESS_LEVEL_EVERYWHERE))
                {
                    Card.AccesslevelLID = ACCESS_LEVEL_EVERYWHERE;
                }
                else
                {
                    // When none of the levels is a key, Find returns 0 and the lookup falls back
                    // to NOWHERE unless 0 is itself a key.
                    var firstLevelKey = personLevelIds.Find(l => levelsSync.ContainsKey(l));
                    Card.AccesslevelLID = levelsSync.GetValueWithDefault(firstLevelKey, ACCESS_LEVEL_NOWHERE);
                }
            }
            else
            {
                Card.AccesslevelLID = ACCESS_LEVEL_NOWHERE;
            }

            Card.OwnerGID = pers.Id;
            var begin = pers.Begin ?? DateTime.Now;
            // Dates are written as day.month.year with no zero padding, so day 5 of month 3 starts
            // "5.3."; a missing Begin uses the local current time.
            Card.StartDate = string.Format("{0}.{1}.{2}", begin.Day, begin.Month, begin.Year);
            Card.EndDate = !pers.Expired.HasValue ? string.Empty : string.Format("{0}.{1}.{2}", pers.Expired.Value.Day,
                pers.Expired.Value.Month, pers.Expired.Value.Year);
        }

        [JsonProperty(PropertyName = "Card")]
        internal JCardData Card { get; set; }
    }
}
