/*
 * Set request for an access group; Rules starts as an empty list, and Token, Name and
 * ResultTokenRequired come from SetRequest.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class AccessGroupSetRequest : SetRequest
    {
        public bool Temporary { get; set; }
        public List<AccessRuleDetails> Rules { get; set; }

        public AccessGroupSetRequest() : base() { this.Rules = new List<AccessRuleDetails>(); }
    }
}
