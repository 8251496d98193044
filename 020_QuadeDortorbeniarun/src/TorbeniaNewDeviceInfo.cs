/*
 * Holds the fields of one I-Am reply kept by TorbeniaDeviceSearcher, together with the client that
 * received it; the constructor sets every value once.
 */
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run
{
    internal class TorbeniaNewDeviceInfo
    {
        internal BacnetClient BacnetClient { get; private set; }
        internal BacnetAddress BacnetAddress { get; private set; }
        /// <summary>
        /// Together with BacnetAddress, this is the key the searcher uses to drop repeated replies.
        /// </summary>
        internal uint DeviceId { get; private set; }
        internal ushort VendorId { get; private set; }
        internal uint MaxApdu { get; private set; }
        internal BacnetSegmentations BacnetSegmentations { get; private set; }
        internal BacnetAddress Destination { get; private set; }
        internal BacnetAddress Source { get; private set; }
        internal byte HopCount { get; private set; }

        /// <summary>
        /// The parameter order differs from the OnIam handler's arguments: vendorId comes before
        /// maxApdu here.
        /// </summary>
        internal TorbeniaNewDeviceInfo(BacnetClient bacnetClient, BacnetAddress bacnetAddress, uint deviceId, ushort vendorId, 
            uint maxApdu, BacnetSegmentations bacnetSegmentations, BacnetAddress destination, BacnetAddress source, byte hopCount)
        {
            BacnetClient = bacnetClient;
            BacnetAddress = bacnetAddress;
            DeviceId = deviceId;
            VendorId = vendorId;
            MaxApdu = maxApdu;
            BacnetSegmentations = bacnetSegmentations;
            Destination = destination;
            Source = source;
            HopCount = hopCount;
        }
    }
}
