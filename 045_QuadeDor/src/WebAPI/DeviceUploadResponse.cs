/*
 * Upload reply with only Language and UserSID.
 */
namespace QuadeDor.WebAPI
{
    public class DeviceUploadResponse : LocalizedResponse
    {
        public DeviceUploadResponse() : base() { }
    }
}
