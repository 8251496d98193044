/*
 * Department record with parent, access group and rule flags; Token and Name follow the Details
 * rules, so Token is written only when it is positive.
 */
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class DepartmentDetails : Details
    {
        public int ModificationStatus { get; set; }
        public bool AccessGroupInherited { get; set; }
        public int AccessGroupToken { get; set; }
        public int ParentToken { get; set; }
        public bool OwnAccessRulesAssigned { get; set; }

        public DepartmentDetails() : base() { }
    }
}
