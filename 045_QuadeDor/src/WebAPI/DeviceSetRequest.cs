/*
 * Device set request; it derives from LocalizedRequest rather than SetRequest, so Token and Name
 * have no ShouldSerialize rules and no ResultTokenRequired flag is sent.
 */
using QuadeDor.WebAPI;
using System;

namespace QuadeDor.WebAPI
{
    public class DeviceSetRequest : LocalizedRequest
    {
        public string Name { get; set; }
        public int FloorCount { get; set; }
        public int FloorSelectionTimeout { get; set; }
        public int FirstFloor { get; set; }
        public bool IsSlave485 { get; set; }
        public int ID485 { get; set; }
        public string GroupName { get; set; }
        public int MasterToken { get; set; }
        public string Serial { get; set; }
        public int Token { get; set; }
        public int TypeCode { get; set; }
    }
}
