/*
 * Runs one BACnet device discovery at a time: Start sends an unbounded Who-Is and collects I-Am
 * replies from the same subnet. The search ends once SEARCH_TIMEOUT milliseconds pass with no
 * reply, and OnSearchFinish then gets the collected list and the client's local end point. The
 * timer's Elapsed handler runs on a thread-pool thread while replies come from the client's event,
 * so _isSearching and the list are shared between them.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using System.Timers;
using QuadeDor.torbenia_run.TorbeniaDevices;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run
{
    internal class TorbeniaDeviceSearcher
    {
        internal event EventHandler<TorbeniaNewDeviceEventArgs> OnSearchFinish;

        private System.Timers.Timer _searchTimeoutTimer;
        /// <summary>
        /// Milliseconds of silence after the last reply; replies at 1 s and 2.5 s end the search at
        /// 5.5 s.
        /// </summary>
        private const int SEARCH_TIMEOUT = 3000;

        private volatile bool _isSearching;
        private volatile List<TorbeniaNewDeviceInfo> _newDevices;

        private readonly TorbeniaRoot _root;
        private readonly string _ipMask;

        internal BacnetClient BacnetClient { get; private set; }

        internal TorbeniaDeviceSearcher(TorbeniaRoot root, BacnetClient bacnetClient, string ipMask)
        {
            _root = root;
            BacnetClient = bacnetClient;
            _ipMask = ipMask;
            _newDevices = new List<TorbeniaNewDeviceInfo>();
        }

        internal void Start()
        {
            if (BacnetClient == null)
            {
                CoreMessageSender.Send(_root.CoreType, _root.CoreId, TorbeniaEvent.DEVICE_SEARCH_ERROR);
                return;
            }
            // A call made while a search runs is ignored and does not restart the timer.
            if (_isSearching)
            {
                return;
            }
            _isSearching = true;

            _searchTimeoutTimer.IfNotNull(t =>
            {
                _searchTimeoutTimer.Elapsed -= searchTimeoutTimer_Elapsed;
                _searchTimeoutTimer.Dispose();
            });
            
            _searchTimeoutTimer = new System.Timers.Timer(SEARCH_TIMEOUT) { AutoReset = false };
            _searchTimeoutTimer.Elapsed += searchTimeoutTimer_Elapsed;

            // The event args of the previous search hold this same list, so clearing it also
            // empties that earlier result.
            _newDevices.Clear();

            BacnetClient.OnIam += bacnetClient_OnIam;
            BacnetClient.WhoIs(-1, -1);
            _searchTimeoutTimer.Start();
        }

        private void bacnetClient_OnIam(BacnetClient sender, BacnetAddress adr, uint deviceId,
            uint maxApdu, BacnetSegmentations segmentation, ushort vendorId, BacnetAddress destination, BacnetAddress source, byte hopCount)
        {
            if (!_isSearching)
            {
                return;
            }
            // Stopping and restarting the one-shot timer on every reply pushes the end of the
            // search back by a full timeout.
            _searchTimeoutTimer.Stop();

            var ipAddress = adr.IpAddress;
            var isTheSameSubnet = TorbeniaIpHelper.IsTheSameSubnet(sender.LocalEndPoint, _ipMask, ipAddress);
            if (isTheSameSubnet)
            {
                // A device counts once for each pair of address and device id.
                var alreadyAdded = _newDevices.Any(di => di.BacnetAddress.Equals(adr) && di.DeviceId == deviceId);
                if (!alreadyAdded)
                {
                    _newDevices.Add(new TorbeniaNewDeviceInfo(
                        sender, adr, deviceId, vendorId, maxApdu, segmentation, destination, source, hopCount));
                }
            }
            _searchTimeoutTimer.Start();
        }

        private void searchTimeoutTimer_Elapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _isSearching = false;

            _searchTimeoutTimer.Stop();
            BacnetClient.OnIam -= bacnetClient_OnIam;
            onSearchFinish();
        }

        private void onSearchFinish()
        {
            var handler = OnSearchFinish;
            handler.IfNotNull(e => e.Invoke(this, new TorbeniaNewDeviceEventArgs(_newDevices, BacnetClient.LocalEndPoint)));
        }
    }
}
