/*
 * Upload request for the devices listed in Tokens, which starts as an empty list.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class DeviceUploadRequest : LocalizedRequest
    {
        public List<int> Tokens { get; set; }

        public DeviceUploadRequest() : base()
        {
            Tokens = new List<int>();
        }
    }
}
