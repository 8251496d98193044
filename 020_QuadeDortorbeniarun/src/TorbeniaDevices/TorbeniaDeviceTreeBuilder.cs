/*
 * Turns a list of discovered devices into a tree of core objects: for each device, a panel object
 * keyed by its IP address, a device object under the panel, and under the device one object per
 * equipment entry read from it over BACnet. Each object is announced with an update-object message
 * carrying is_system and then recorded in the storage root. A DEVICE_FOUND event is sent to the
 * root once a device's equipment is done. BuildDeviceTree must be the entry point, since it sets
 * the client and storage fields the private helpers use.
 */
using System.Collections.Generic;
using System.IO.Bacnet;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Storage;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    class TorbeniaDeviceTreeBuilder   
    {
        private readonly TorbeniaRoot _root;

        private BacnetClient _bacnetClient;
        private TorbeniaStorageRoot _storageRoot;

        internal TorbeniaDeviceTreeBuilder(TorbeniaRoot root)
        {
            _root = root;
        }

        /// <summary>
        /// Null client, null list or empty list only log and return, leaving the caller's
        /// storageRoot unchanged.
        /// </summary>
        internal void BuildDeviceTree(List<TorbeniaNewDeviceInfo> newDeviceInfos, BacnetClient bacnetClient, ref TorbeniaStorageRoot storageRoot)
        {
            if(bacnetClient == null || newDeviceInfos == null || newDeviceInfos.Count == 0)
            {
                Log.Info("Build tree failed");
                return;
            }

            _bacnetClient = bacnetClient;
            _storageRoot = storageRoot;



            // Devices are processed one at a time in list order, and createPanel runs again for
            // every device, so devices sharing an IP address each re-send the same panel update.
            foreach (var di in newDeviceInfos)
            {
                createDevice(di);                
            }

            // Writes the field back through the ref so the caller receives whatever _storageRoot
            // holds after all devices were added.
            storageRoot = _storageRoot;
        }

        private void createDevice(TorbeniaNewDeviceInfo deviceInfo)
        {
            if(deviceInfo == null)
            {
                return;
            }

            Log.Info("Start created device {0}", deviceInfo.DeviceId);

            string groupName;

            // groupName comes back as the panel's IP address and serves as the storage key for the
            // device and its equipment.
            string parentToCreate = createPanel(deviceInfo, out groupName);
            uint deviceId = deviceInfo.DeviceId;
            ushort vendorId = deviceInfo.VendorId;
            // создаем имя для номера устройства
            string intellectId = _storageRoot.GetIntellectIdForDevice(parentToCreate, deviceId.ToString());

            var updateObject = CoreMessageHelper.GetUpdateObjectMessage(TorbeniaDeviceType.DEVICE, intellectId, new Dictionary<string, object>());
            updateObject.SetParam("parent_id", parentToCreate);
            updateObject.SetParam("device_id", deviceId);
            updateObject.SetParam("vendor_id", vendorId);
            
            // Source - это Destination у пакета  с I_am от устройства
            var source = deviceInfo.Source;
            // Without a source, all three destination parameters are written as zero.
            if(source == null)
            {
                updateObject.SetParam("dest_net_adr", 0);
                updateObject.SetParam("dest_adr_len", 0);
                updateObject.SetParam("dest_adr", 0);
            }
            else
            {
                updateObject.SetParam("dest_net_adr", source.net);
                if (source.adr == null)
                {
                    updateObject.SetParam("dest_adr_len", 0);
                    updateObject.SetParam("dest_adr", 0);
                }
                else
                {
                    updateObject.SetParam("dest_adr_len", source.adr.Length);
                    // Stores the byte count and the address bytes packed into one integer, so both
                    // are needed to rebuild the address.
                    updateObject.SetParam("dest_adr", TorbeniaUtils.ConvertSpecifiedLengthBytesToInt(source.adr, source.adr.Length));
                }
            }
            updateObject.SetParam("hop_count", deviceInfo.HopCount);
            // is_system marks the object as created by the module, so TorbeniaTreeBase.onInit does
            // not delete it.
            updateObject.SetParam("is_system", true);

            CoreMessageSender.Send(updateObject);
            _storageRoot.AddDevice(groupName, intellectId, deviceId.ToString());

            Log.Info("Device id {0} was created", deviceId);

            // Equipment is created after the device update is sent, because every equipment object
            // uses the device's intellectId as its parent_id.
            createDeviceEquipment(deviceInfo.BacnetAddress, deviceId, intellectId, deviceInfo.Source, deviceInfo.HopCount, groupName);

            // Sent last, so the root hears about the device only after its panel, device and
            // equipment messages have gone out.
            CoreMessageSender.Send(_root.CoreType, _root.CoreId, "DEVICE_FOUND", intellectId);
        }

        private string createPanel(TorbeniaNewDeviceInfo deviceInfo, out string ipAddress)
        {
            ipAddress = deviceInfo.BacnetAddress.IpAddress;
            Log.Info("Start to create panel with ip {0}", ipAddress);

            string ipPort = deviceInfo.BacnetAddress.IpPort;
            string panelId = _storageRoot.GetIntellectIdForPanel(ipAddress);
            var updateObject = CoreMessageHelper.GetUpdateObjectMessage(TorbeniaDeviceType.PANEL, panelId, new Dictionary<string, object>());
            updateObject.SetParam("parent_id", _root.CoreId);
            updateObject.SetParam("ip_addr", ipAddress);
            updateObject.SetParam("ip_port", ipPort);
            updateObject.SetParam("is_system", true);

            CoreMessageSender.Send(updateObject);
            _storageRoot.AddPanel(ipAddress, panelId);

            Log.Info("Panel created {0}", panelId);

            return panelId;
        }
               
        /// <summary>
        /// panelIpAddress is the groupName from createPanel and keys the equipment in storage
        /// together with parentId.
        /// </summary>
        private void createDeviceEquipment(BacnetAddress bacnetAddress, uint deviceId, string parentId, BacnetAddress source, byte hopCount, string panelIpAddress)
        {
            var equipmentObjects = BacnetHelper.GetIntellectEquipmentObjects(_bacnetClient, bacnetAddress, deviceId, source, hopCount);

            if(equipmentObjects == null)
            {
                Log.Error("Null equipment list for device id {0}", deviceId);
                return;
            }

            // An empty list is only logged; the loop below then creates nothing.
            if(equipmentObjects.Count == 0)
            {
                Log.Error("Empty equipment list for device id {0}", deviceId);                
            }

            foreach (var bacnetObject in equipmentObjects)
            {
                string coreType = TorbeniaToIntellectObjectConverter.GetIntellectObjectType(bacnetObject);
                Log.Info("Start to create equipment {0}", coreType);

                // Entries with no mapped type are skipped, as are device-type entries, so the
                // device does not get a second device object.
                if(!coreType.IsNull() && coreType != TorbeniaDeviceType.DEVICE)
                {
                    string coreId = _storageRoot.GetIntellectIdForEquip(panelIpAddress, parentId, bacnetObject);
                    var updateObject = CoreMessageHelper.GetUpdateObjectMessage(coreType, coreId, new Dictionary<string, object>());
                    updateObject.SetParam("parent_id", parentId);
                    // Here device_id is the BACnet object instance number of the equipment, not
                    // the device's own id.
                    updateObject.SetParam("device_id", bacnetObject.instance);
                    updateObject.SetParam("is_system", true);

                    CoreMessageSender.Send(updateObject);
                    _storageRoot.AddEquipment(panelIpAddress, parentId, coreId, bacnetObject);

                    Log.Info("Equipment {0} was created for device id {1}", coreId, deviceId);
                }
            }
        }
    }
}
