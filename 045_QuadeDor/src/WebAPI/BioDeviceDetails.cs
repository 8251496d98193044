/*
 * Address of a biometric device: a type code, an IP address and a port.
 */
namespace QuadeDor.WebAPI
{
    public class BioDeviceDetails
    {
        public int DeviceType { get; set; }
        public string IPAddress { get; set; }
        public int Port { get; set; }
    }
}
