/*
 * Reply carrying the rules of one access group, each a door token, a schedule token and a pass
 * counter.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class AccessGroupGetRulesResponse : LocalizedResponse
    {
        public List<AccessRuleDetails> Rules { get; set; }

        public AccessGroupGetRulesResponse() : base() { }
    }
}
