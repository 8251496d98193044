/*
 * Device list reply; Device holds the returned DeviceDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class DeviceGetListResponse : GetListResponse
    {
        public List<DeviceDetails> Device { get; set; }

        public DeviceGetListResponse() : base() { }
    }
}
