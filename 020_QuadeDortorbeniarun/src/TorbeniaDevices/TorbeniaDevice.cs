/*
 * Models one BACnet device under a panel and polls it. On init it registers with the root's poll
 * list under the panel's IP address, builds the routed destination from its parameters and fetches
 * the device's object list. Each Poll refetches that list, which also sets the ONLINE or OFFLINE
 * state, and then handles every object in turn. The device's own object updates this node's info
 * parameters, and every other object is handed to the child equipment whose device_id matches the
 * object instance. Children read BacnetAddress, Destination and HopCount from this node, so those
 * must be set before the children read.
 */
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.TorbeniaDevices.Poll;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaDevice : TorbeniaPanelChildBase, IPollable
    {
        /// <summary>
        /// Rebuilt from the panel's IP and port on every equipment fetch and read by child
        /// equipment through BacnetAddress; volatile so each reader sees the latest reference.
        /// </summary>
        private volatile BacnetAddress _bacnetAddress;
        /// <summary>
        /// Object ids from the last fetch; null when BacnetHelper returned null, and then
        /// readAllParams reads nothing.
        /// </summary>
        private IList<BacnetObjectId> _equipmentList;

        /// <summary>
        /// IpAddress, IpPort and BacnetClient all come from the parent panel, so they follow the
        /// panel's current settings.
        /// </summary>
        private string IpAddress
        {
            get { return GetParent<TorbeniaPanel>().IpAddress; }
        }
        private int IpPort
        {
            get { return GetParent<TorbeniaPanel>().IpPort; }
        }
        private BacnetClient BacnetClient
        {
            get { return GetParent<TorbeniaPanel>().BacnetClient; }
        }

        internal uint DeviceId
        {
            // The device_id parameter converted with Convert.ToUInt32; it is passed to
            // BacnetHelper as the device instance when the object list is fetched.
            get { return ItvParams.GetParamAs<uint>("device_id", System.Convert.ToUInt32); }
        }
        private string Password
        {
            get { return ItvParams.GetParam("password"); }
        }

        /// <summary>
        /// Set only by updateDestination, so it is null until onInit has run.
        /// </summary>
        internal BacnetAddress Destination { get; private set; }

        internal byte HopCount
        {
            get { return ItvParams.GetParamAsByte("hop_count"); }
        }

        public BacnetAddress BacnetAddress
        {
            get { return _bacnetAddress; }
        }

        #region ctor

        public TorbeniaDevice(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        { }

        public TorbeniaDevice(Msg prms) 
            : base(prms)
        { }

        #endregion

        protected override void onInit(Msg message)
        {
            base.onInit(message);

            GetParent<TorbeniaRoot>().AddToPoll(this, IpAddress);

            // Destination must be built before readAllEquipment, because the fetch passes it to
            // BacnetHelper.
            updateDestination();
            readAllEquipment();
        }

        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);

            // Destination parameters or the hop count may have changed, so the destination is
            // rebuilt and the object list fetched again.
            updateDestination();
            readAllEquipment();
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);

            switch (message.Action)
            {
                case "SERVICE_MODE":
                    setServiceMode();
                    break;
            }
        }

        protected override void onDelete()
        {
            base.onDelete();

            GetParent<TorbeniaRoot>().RemoveFromPoll(this, IpAddress);
        }

        public void Poll()
        {
            readAllParams();
        }

        /// <summary>
        /// Called by the panel after its IP settings were accepted; the refetch rebuilds
        /// _bacnetAddress from the new address.
        /// </summary>
        internal void UpdateIpAddress()
        {
            readAllEquipment();
        }

        private bool readAllEquipment()
        {
            // Built anew on each call, so a changed panel IP or port takes effect on the next
            // fetch.
            _bacnetAddress = new BacnetAddress(IpAddress, IpPort);

            _equipmentList = BacnetHelper.GetIntellectEquipmentObjects(BacnetClient, _bacnetAddress,
                DeviceId, Destination, HopCount);
            // A null list is the only case treated as unreachable, and it marks the device
            // OFFLINE.
            if (_equipmentList == null)
            {
                onEmptyEquipment();
                return false;
            }

            // DEV_ONLINE is sent only when setState returns true for the ONLINE state.
            if (setState("ONLINE"))
                CoreMessageSender.Send(CoreType, CoreId, "DEV_ONLINE");

            return true;
        }

        private void onEmptyEquipment()
        {
            // DEV_OFFLINE is sent only when setState returns true for the OFFLINE state.
            if (setState("OFFLINE"))
                CoreMessageSender.Send(CoreType, CoreId, "DEV_OFFLINE");
        }

        private void updateDestination()
        {
            // The three dest_* parameters describe the routed target: dest_adr is turned into a
            // byte array of dest_adr_len bytes by TorbeniaUtils.
            int destNetAdr = ItvParams.GetParamAsInt32("dest_net_adr");
            int destAdrLen = ItvParams.GetParamAsInt32("dest_adr_len");
            int destAdr    = ItvParams.GetParamAsInt32("dest_adr");

            var destBytes = TorbeniaUtils.ConvertIntToSpecifiedLengthBytes(destAdr, destAdrLen);

            // The network number is cast to ushort, which keeps only its low 16 bits, so 65537
            // becomes 1.
            Destination = new BacnetAddress(BacnetAddressTypes.IP, (ushort)destNetAdr, destBytes);
        }

        private void setServiceMode()
        {
            // Without a client the panel reports NOT_INIT_BACNET naming this device, and no
            // request is sent.
            if (BacnetClient == null)
            {
                OnEmptyBacnetClient();
                return;
            }

            string resultMsg;
            // Any exception from the reinitialize request counts as failure, so exactly one result
            // message is sent on every path that has a client.
            try
            {
                resultMsg = BacnetClient.ReinitializeRequest(BacnetAddress,
                    BacnetReinitializedStates.BACNET_REINIT_SERVICE_MODE, Password)
                    ? "DEV_SERV_SUCC"
                    : "DEV_SERV_FAIL";
            }
            catch
            {
                resultMsg = "DEV_SERV_FAIL";
            }

            CoreMessageSender.Send(CoreType, CoreId, resultMsg);
        }

        private void readAllParams()
        {
            // Each poll first refetches the object list, so an unreachable device is marked
            // OFFLINE and none of its objects are read.
            if (!readAllEquipment() || _equipmentList == null)
                return;

            foreach (var eqip in _equipmentList)
            {
                // Objects whose type maps to none of these names are skipped without a message.
                switch (TorbeniaToIntellectObjectConverter.GetIntellectObjectType(eqip))
                {
                    case "TORBENIA_DEVICE":
                        readDeviceParams(eqip);
                        break;

                    case "TORBENIA_AN_VALUE":
                        readEqiupmentParams<TorbeniaAnalogValue>(eqip);
                        break;

                    case "TORBENIA_BIN_INPUT":
                        readEqiupmentParams<TorbeniaBinaryInput>(eqip);
                        break;

                    case "TORBENIA_BIN_OUTPUT":
                        readEqiupmentParams<TorbeniaBinaryOutput>(eqip);
                        break;

                    case "TORBENIA_BIN_VALUE":
                        readEqiupmentParams<TorbeniaBinaryValue>(eqip);
                        break;

                    case "TORBENIA_INT_VALUE":
                        readEqiupmentParams<TorbeniaIntegerValue>(eqip);
                        break;

                    case "TORBENIA_PROGRAM":
                        readEqiupmentParams<TorbeniaProgram>(eqip);
                        break;
                }

                // A 50 ms pause follows every object, so a device with 20 objects takes at least
                // one second per poll pass.
                System.Threading.Thread.Sleep(50);
            }
        }

        private void readDeviceParams(BacnetObjectId objectId)
        {
            if (BacnetClient == null)
            {
                OnEmptyBacnetClient();
                return;
            }

            var propValues = BacnetHelper.ReadPropertyForDevice(BacnetClient, _bacnetAddress, objectId, Destination,
                HopCount);
            // A null or empty reply leaves the stored parameters untouched.
            if (propValues == null || propValues.Count == 0)
                return;

            // A reply that lacks any of these six keys is skipped, so the rest of the poll pass
            // still runs.
            var expectedKeys = new[] { "device_name", "firmware_ver", "model_name", "software_ver", "vendor_id", "vendor_name" };
            if (!expectedKeys.All(k => propValues.Any(p => p.Key == k)))
                return;

            var newDeviceParams = new Dictionary<string, object>
            {
                { "device_name",  propValues.First(p => p.Key == "device_name").Value    },
                { "firmware_ver", propValues.First(p => p.Key == "firmware_ver").Value   },
                { "model_name",   propValues.First(p => p.Key == "model_name").Value     },
                { "software_ver", propValues.First(p => p.Key == "software_ver").Value   },
                { "vendor_id",    propValues.First(p => p.Key == "vendor_id").Value      },
                { "vendor_name",  propValues.First(p => p.Key == "vendor_name").Value    }
            };

            // Each value is compared with the stored parameter as a string, so UpdateObject runs
            // only when at least one of the six values differs.
            bool needUpdate = 
                   (string)newDeviceParams["device_name"]  != ItvParams.GetParam("device_name")
                || (string)newDeviceParams["firmware_ver"] != ItvParams.GetParam("firmware_ver")
                || (string)newDeviceParams["model_name"]   != ItvParams.GetParam("model_name")
                || (string)newDeviceParams["software_ver"] != ItvParams.GetParam("software_ver")
                || (string)newDeviceParams["vendor_id"]    != ItvParams.GetParam("vendor_id")
                || (string)newDeviceParams["vendor_name"]  != ItvParams.GetParam("vendor_name");

            if (needUpdate)
                UpdateObject(newDeviceParams);
        }

        private void readEqiupmentParams<T>(BacnetObjectId objectId) 
            where T : TorbeniaEquipmentBase
        {
            // The BACnet object instance is matched against each child's device_id parameter:
            // object instance 7 goes to the child whose device_id is 7, and an object with no
            // matching child is ignored.
            var idOfSearchedEquipment = objectId.instance;
            var equipment = FindFirstChild<T>(b => b.DeviceId == idOfSearchedEquipment, false);
            if (equipment == null)
                return;

            equipment.ReadAllProperties(objectId);
        }
    }
}
