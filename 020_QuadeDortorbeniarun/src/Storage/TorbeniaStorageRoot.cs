/*
 * Keeps an in-memory index that links panels, their devices and their equipment to intellect ids,
 * looked up by panel IP address, device id or BACnet object id. FillStorage builds it by walking a
 * TorbeniaRoot tree, adding each panel, then its devices, then their equipment. Devices and
 * equipment are routed to a panel by IP, so the panel must be added first. Lookups log an error
 * and return string.Empty when the panel is missing. Dispose disposes and drops every stored
 * panel.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using QuadeDor.torbenia_run.TorbeniaDevices;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.Storage
{
    internal class TorbeniaStorageRoot : IDisposable
    {
        // Fields
        private readonly List<TorbeniaStoragePanel> _panels;
        private TorbeniaRoot _root;

        // Constructor
        internal TorbeniaStorageRoot()
        {
            _panels = new List<TorbeniaStoragePanel>();
        }

        // IDisposable impl - public
        public void Dispose()
        {
            _panels.ForEach(d => d.Dispose());
            // After Dispose the list is empty, so later lookups find no panel.
            _panels.Clear();
        }

        // Internal
        internal void FillStorage(TorbeniaRoot root)
        {
            if (root == null)
            {
                // A null root leaves the previous _root and the stored panels untouched.
                return;
            }
            // Kept because getFreeIntellectIdForPanel builds new panel ids from the root's CoreId.
            _root = root;
            var panels = _root.FindAllChildren<TorbeniaPanel>(d => true, false);
            foreach (var panel in panels)
            {
                var ipAddress = panel.IpAddress;
                AddPanel(ipAddress, panel.CoreId);
                var devices = panel.FindAllChildren<TorbeniaDevice>(d => true, false);
                foreach (var device in devices)
                {
                    // Device ids are stored as strings, while equipment is filed under the
                    // device's CoreId rather than this DeviceId.
                    var deviceId = device.DeviceId.ToString();
                    AddDevice(ipAddress, device.CoreId, deviceId);
                    var deviceIntId = device.CoreId;
                    var equips = device.FindAllChildren<TorbeniaEquipmentBase>(e => true, false);
                    foreach (var equip in equips)
                    {
                        // Equipment without a BACnet object id is skipped, since the storage
                        // indexes equipment by object id.
                        if (equip.ObjectId != null)
                        {
                            AddEquipment(ipAddress, deviceIntId, equip.CoreId, (BacnetObjectId)equip.ObjectId);
                        }
                    }
                }
            }
        }
        internal void AddPanel(string panelIpAddress, string panelIntellectId)
        {
            // Panels are unique by IP: a second panel with the same address is ignored even if its
            // intellect id differs.
            if (_panels.Any(d => d.IpAddress == panelIpAddress))
            {
                return;
            }
            _panels.Add(new TorbeniaStoragePanel(panelIntellectId, panelIpAddress));
        }
        internal void AddDevice(string panelIpAddress, string devIntellectId, string devDeviceId)
        {
            doActionForPanel(panelIpAddress, d => d.AddDevice(devIntellectId, devDeviceId));
        }
        internal void AddEquipment(string panelIpAddress, string devIntellectId, string equipIntellectId, BacnetObjectId equipObjectId)
        {
            doActionForPanel(panelIpAddress, d => d.AddEquipment(devIntellectId, equipIntellectId, equipObjectId));
        }
        internal string GetIntellectIdForPanel(string ipAddress)
        {
            var panel = _panels.FirstOrDefault(d => d.IpAddress == ipAddress);
            // The generated id is not stored. Until AddPanel is called with it, asking about
            // another unknown IP returns the same id.
            return panel == null 
                ? getFreeIntellectIdForPanel() 
                : panel.IntellectId;
        }
        internal string GetIntellectIdForDevice(string panelParentId, string devDeviceId)
        {
            // Unlike the other lookups, this one matches the panel by intellect id, not by IP
            // address.
            var panel = _panels.FirstOrDefault(d => d.IntellectId == panelParentId);
            if (panel != null)
            {
                return panel.GetIntellectIdForDevice(devDeviceId);
            }
            Log.Error("Cannot find a panel with id: {0}", panelParentId);
            return string.Empty;
        }
        internal string GetIntellectIdForEquip(string panelIpAddress, string devIntellectId, BacnetObjectId equipObjectId)
        {
            var panel = _panels.FirstOrDefault(d => d.IpAddress == panelIpAddress);
            if (panel != null)
            {
                return panel.GetIntellectIdForEquip(devIntellectId, equipObjectId);
            }
            Log.Error("Cannot find a panel with ip: {0}", panelIpAddress);
            return string.Empty;
        }

        // Utility
        private string getFreeIntellectIdForPanel()
        {
            var lst = _panels.Cast<TorbeniaStorageBase>().ToList();
            // Needs FillStorage to have set _root from a non-null root first; otherwise _root is
            // null and this line throws. Example: root CoreId "3" with panels "3.1" and "3.2"
            // stored gives "3.3".
            return IdHelper.GetNewId(_root.CoreId, lst);
        }
        private void doActionForPanel(string panelIpAddress, Action<TorbeniaStoragePanel> action)
        {
            var panel = _panels.FirstOrDefault(d => d.IpAddress == panelIpAddress);
            if (panel != null)
            {
                // ReSharper disable once PossibleNullReferenceException
                action(panel);
                return;
            }
            Log.Error("Cannot find a panel with ip: {0}", panelIpAddress);
        }
    }
}
