/*
 * Door list reply; Door holds the returned DoorDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    class DoorGetListResponse : GetListResponse
    {
        public List<DoorDetails> Door { get; set; }

        public DoorGetListResponse() : base() { }
    }
}
