/*
 * Access group list reply: AccessGroup holds the returned groups, and NextToken comes from
 * GetListResponse.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class AccessGroupGetListResponse : GetListResponse
    {
        public List<AccessGroupDetails> AccessGroup { get; set; }

        public AccessGroupGetListResponse() : base() { }
    }
}
