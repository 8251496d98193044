/*
 * Device list request that uses only the fields inherited from GetListRequest.
 */
namespace QuadeDor.WebAPI
{
    public class DeviceGetListRequest : GetListRequest
    {
        public DeviceGetListRequest() : base() { }
    }
}
