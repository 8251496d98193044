/*
 * Department set request; OwnAccessRules starts as an empty list, and AccessGroupInherited and
 * AccessGroupToken mirror the fields of the same name on DepartmentDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class DepartmentSetRequest : SetRequest
    {
        public bool AccessGroupInherited { get; set; }
        public int AccessGroupToken { get; set; }
        public int ParentToken { get; set; }
        public List<AccessRuleDetails> OwnAccessRules { get; set; }

        public DepartmentSetRequest() : base() { OwnAccessRules = new List<AccessRuleDetails>(); }
    }
}
