/*
 * Base of every delete request; Tokens starts empty, and the subclasses only rename the type.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class DeleteRequest : LocalizedRequest
    {
        public List<int> Tokens { get; set; }

        public DeleteRequest() : base() { Tokens = new List<int>(); }
    }
}
