/*
 * Device set reply; unlike SetResponse, it carries no ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class DeviceSetResponse : LocalizedResponse
    {
        public DeviceSetResponse() : base() { }
    }
}
