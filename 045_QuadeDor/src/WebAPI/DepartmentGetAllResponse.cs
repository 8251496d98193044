/*
 * Department list reply; Department holds the records, and NextToken comes from GetListResponse.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class DepartmentGetAllResponse : GetListResponse
    {
        public List<DepartmentDetails> Department { get; set; }

        public DepartmentGetAllResponse() : base() { }
    }
}
