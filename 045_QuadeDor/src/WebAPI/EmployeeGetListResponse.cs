/*
 * Employee list reply; Employee holds the returned EmployeeDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class EmployeeGetListResponse : GetListResponse
    {
        public List<EmployeeDetails> Employee { get; set; }

        public EmployeeGetListResponse() : base() { }
    }
}
