using System.Collections.Generic;
using Protocol;

namespace QuadeDor
{
    /// <summary>A rule's saved data: the tracker IO elements it uses, as JSON {"EventIOIDs":[...]}.</summary>
    internal class RuleParamsJObject
    {
        public HashSet<EventIOIDs> EventIOIDs { get; set; }
    }
}
