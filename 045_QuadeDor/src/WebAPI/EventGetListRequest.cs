/*
 * Event list request; IssuedFrom has no ShouldSerialize rule, so it is always sent.
 */
using System;

namespace QuadeDor.WebAPI
{
    public class EventGetListRequest : GetListRequest
    {
        public DateTime IssuedFrom { get; set; }

        public EventGetListRequest() : base() { }
    }
}
