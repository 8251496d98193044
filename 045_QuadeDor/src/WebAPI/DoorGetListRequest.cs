/*
 * Door list request; DeviceToken has no ShouldSerialize rule, so a value of 0 is sent as well.
 */
namespace QuadeDor.WebAPI
{
    public class DoorGetListRequest : GetListRequest
    {
        public int DeviceToken { get; set; }

        public DoorGetListRequest() : base() { }
    }
}
