/*
 * Base class for a device reached through a native device SDK, identified by a library handle plus
 * a device handle. Nearly every command forwards to the matching DeviceSDK call with both handles,
 * stores the returned code in LastError and returns true only when that code is 0, so callers read
 * LastError after a false result. Subclasses supply the device type, feature checks and display
 * name, and may override commands and the config-form helpers, whose defaults report nothing.
 * Child devices found by SearchNewChildren are built through DeviceFactory and released together
 * with their parent when Dispose or the finalizer removes the device handle.
 */
using System;
using System.Collections.Generic;
using static TorlaRel.DeviceSDK;

namespace TorlaRel
{
    public abstract class AbstractDevice : IIOConfig, IDisposable
    {
        #region Properties
        public IntPtr HLib { get; protected set; }
        /// <summary>
        /// Zero means the device has been removed; uninit sets it to 0 after removal so later calls
        /// skip it.
        /// </summary>
        public uint HDevice { get; protected set; }
        /// <summary>
        /// Status code of the most recent forwarded call, with 0 meaning success. Each command
        /// overwrites it.
        /// </summary>
        public int LastError { get; protected set; }
        /// <summary>
        /// Changed only by Connect, which sets it from the result, and by Disconnect, which clears
        /// it whatever the result.
        /// </summary>
        public bool IsConnected { get; protected set; }
        /// <summary>
        /// Passed as the record limit to the log fetches; the constructor sets it to 30.
        /// </summary>
        public int MaxLogCount { get; set; }
        public string FirmwarePattern { get; set; }
        public string Address { get; set; } // set in Connect()
        public ushort Port { get; set; } // set in Connect()
        public uint Serial { get; set; }

        /// <summary>
        /// A numeric value of 100 or more marks a child device (see IsChildDevice).
        /// </summary>
        public abstract DSDKTypes Type { get; }
        public abstract bool HasFeature(Features feature);
        #endregion

        public AbstractDevice(IntPtr hlib, uint hdevice)
        {
            HLib = hlib;
            HDevice = hdevice;
            MaxLogCount = 30;
        }

        #region Interface Commands
        // connect/disconnect
        public virtual bool Connect(string address, UInt16 port, UInt16 timeout)
        {
            // Address and Port are stored only when the connection succeeds, so a failed attempt
            // keeps the previous values.
            LastError = DeviceSDK.dsdk_connect(HLib, HDevice, address, port, timeout);
            IsConnected = (LastError == 0);
            if (IsConnected)
            {
                Address = address;
                Port = port;
            }
            return IsConnected;
        }
        public virtual bool Connect(string address, UInt16 port, ref DSDK_CONNECT_OPTIONS connect_options)
        {
            // Same bookkeeping as the timeout overload; the connection settings travel in the
            // options struct instead of a timeout.
            LastError = DeviceSDK.dsdk_connect_opt(HLib, HDevice, address, port, ref connect_options);
            IsConnected = (LastError == 0);
            if (IsConnected)
            {
                Address = address;
                Port = port;
            }
            return IsConnected;
        }
        public virtual bool Disconnect()
        {
            // IsConnected is cleared even when the SDK reports an error, so the object never
            // claims a link after a disconnect attempt.
            LastError = DeviceSDK.dsdk_disconnect(HLib, HDevice);
            IsConnected = false;
            return LastError == 0;
        }

        // actions on device
        public virtual bool Init()
        {
            LastError = DeviceSDK.dsdk_init_device(HLib, HDevice);
            return LastError == 0;
        }
        public virtual bool GetFirmware(out string version)
        {
            LastError = DeviceSDK.dsdk_get_firmware_version(HLib, HDevice, out version);
            return LastError == 0;
        }
        public virtual bool GetSerial(out uint serial)
        {
            LastError = DeviceSDK.dsdk_get_serial(HLib, HDevice, out serial);
            return LastError == 0;
        }
        public virtual bool SetTime(DateTime dt)
        {
            LastError = DeviceSDK.dsdk_set_time(HLib, HDevice, dt);
            return LastError == 0;
        }
        /// <summary>
        /// Unlike most commands here this one is not virtual, so subclasses cannot change how logs
        /// are fetched. It asks for at most MaxLogCount records.
        /// </summary>
        public bool GetLogs(ref List<DSDK_LOG_RECORD> logs)
        {
            LastError = DeviceSDK.dsdk_get_logs(HLib, HDevice, MaxLogCount, ref logs);
            return LastError == 0;
        }
        public virtual bool GetSystemParameters(ref List<DSDK_SYS_PARAMETER> parameters)
        {
            LastError = DeviceSDK.dsdk_get_system_parameters(HLib, HDevice, ref parameters);
            return LastError == 0;
        }
        public virtual bool SetSystemParameters(List<DSDK_SYS_PARAMETER> parameters)
        {
            LastError = DeviceSDK.dsdk_set_system_parameters(HLib, HDevice, parameters);
            return LastError == 0;
        }
        public virtual bool Reset()
        {
            LastError = DeviceSDK.dsdk_reset_device(HLib, HDevice);
            return LastError == 0;
        }
        // io
        public virtual bool GetIOConfig(ref List<DSDK_IO_EVENT> events)
        {
            LastError = DeviceSDK.dsdk_get_io_config(HLib, HDevice, ref events);
            return LastError == 0;
        }
        public virtual bool SetIOConfig(List<DSDK_IO_EVENT> events)
        {
            LastError = DeviceSDK.dsdk_set_io_config(HLib, HDevice, events);
            return LastError == 0;
        }
        public virtual bool GetLogCache(ref List<DSDK_LOG_RECORD> logs, ref DSDK_RELAY_STATE relays_state)
        {
            // Fetches cached log records, bounded by MaxLogCount, together with the relay state in
            // one call.
            LastError = DeviceSDK.dsdk_get_log_cache(HLib, HDevice, MaxLogCount, ref logs, ref relays_state);
            return LastError == 0;
        }
        public virtual bool AddSchedule(DSDK_SCHEDULE_DATA schedule)
        {
            LastError = DeviceSDK.dsdk_add_schedule(HLib, HDevice, schedule);
            return LastError == 0;
        }
        public virtual bool RemoveSchedule(DSDK_SCHEDULE_DATA schedule)
        {
            LastError = DeviceSDK.dsdk_remove_schedule(HLib, HDevice, schedule);
            return LastError == 0;
        }
        public virtual bool GetUserCount(out uint user_count, out uint biometric_count)
        {
            LastError = DeviceSDK.dsdk_get_user_count(HLib, HDevice, out user_count, out biometric_count);
            return LastError == 0;
        }
        public virtual bool AddUser(DSDK_USER_DATA user, List<DSDK_USER_TEMPLATE> templates, List<uint> accesses)
        {
            LastError = DeviceSDK.dsdk_add_user(HLib, HDevice, user, templates, accesses);
            return LastError == 0;
        }
        public virtual bool RemoveUser(DSDK_USER_DATA user)
        {
            LastError = DeviceSDK.dsdk_remove_user(HLib, HDevice, user);
            return LastError == 0;
        }
        public virtual bool BlockUser(DSDK_USER_DATA user)
        {
            LastError = DeviceSDK.dsdk_block_user(HLib, HDevice, user);
            return LastError == 0;
        }
        public virtual bool UnblockUser(DSDK_USER_DATA user)
        {
            LastError = DeviceSDK.dsdk_unblock_user(HLib, HDevice, user);
            return LastError == 0;
        }
        public virtual bool UpdateFirmware(byte[] firmware)
        {
            LastError = DeviceSDK.dsdk_update_firmware(HLib, HDevice, firmware);
            return LastError == 0;
        }
        public virtual bool UpdateFirmwareUrl(string url)
        {
            LastError = DeviceSDK.dsdk_update_firmware_url(HLib, HDevice, url);
            return LastError == 0;
        }
        public virtual bool GetUpdateFirmwareUrlStatus(ref DSDK_FIRMWARE_UPDATE_STATUS status)
        {
            LastError = DeviceSDK.dsdk_get_update_firmware_status(HLib, HDevice, ref status);
            return LastError == 0;
        }
        public virtual bool GetNetworkConfigFull(out string address, out ushort port, out string mask, out string gate, out string mac)
        {
            LastError = DeviceSDK.dsdk_get_network_config_full(HLib, HDevice, out address, out port, out mask, out gate, out mac);
            return LastError == 0;
        }
        public virtual bool GetNetworkConfig(out string address, out ushort port)
        {
            LastError = DeviceSDK.dsdk_get_network_config(HLib, HDevice, out address, out port);
            return LastError == 0;
        }
        public virtual bool SetNetworkConfigFull(string address, ushort port, string mask, string gate, string mac)
        {
            LastError = DeviceSDK.dsdk_set_network_config_full(HLib, HDevice, address, port, mask, gate, mac);
            return LastError == 0;
        }
        public virtual bool SetNetworkConfig(string address, ushort port)
        {
            LastError = DeviceSDK.dsdk_set_network_config(HLib, HDevice, address, port);
            return LastError == 0;
        }
        public virtual bool CloseRelay()
        {
            LastError = DeviceSDK.dsdk_close_relay(HLib, HDevice);
            return LastError == 0;
        }
        public virtual bool SetPassMode(DSDKPassMode mode)
        {
            LastError = DeviceSDK.dsdk_set_pass_mode(HLib, HDevice, (int)mode);
            return LastError == 0;
        }
        public virtual bool OpenRelay()
        {
            LastError = DeviceSDK.dsdk_open_relay(HLib, HDevice);
            return LastError == 0;
        }
        public virtual bool GetDiagnostics(ref List<DSDK_DIAGNOSTIC_PARAMETER> parameters)
        {
            LastError = DeviceSDK.dsdk_get_diagnostics(HLib, HDevice, ref parameters);
            return LastError == 0;
        }
        /// <summary>
        /// Also not virtual; the scanned card number comes back through card.
        /// </summary>
        public bool ScanCard(out UInt64 card)
        {
            LastError = DeviceSDK.dsdk_scan_card(HLib, HDevice, out card);
            return LastError == 0;
        }
        public virtual bool ScanBiometric(ref DSDK_SCAN_SETTINGS scan_settings, ref List<DSDK_USER_TEMPLATE> templs)
        {
            // The number of templates to capture comes from EnrollTemplateCount, which is 1 unless
            // a subclass overrides it. A device that needs several samples per scan changes only
            // that method.
            int count = EnrollTemplateCount();
            LastError = DeviceSDK.dsdk_scan_biometric(HLib, HDevice, ref scan_settings, count, ref templs);
            return LastError == 0;
        }
        public virtual bool GetIdentificationMode(out bool is_server_mode, out string srv_address, out ushort srv_port)
        {
            LastError = DeviceSDK.dsdk_get_identification_mode(HLib, HDevice, out is_server_mode, out srv_address, out srv_port);
            return LastError == 0;
        }
        public virtual bool SetServerIdentificationMode(string srv_address, ushort srv_port)
        {
            LastError = DeviceSDK.dsdk_set_identification_mode(HLib, HDevice, srv_address, srv_port);
            return LastError == 0;
        }
        public virtual bool SetLocalIdentificationMode()
        {
            LastError = DeviceSDK.dsdk_set_local_identification_mode(HLib, HDevice);
            return LastError == 0;
        }
        public virtual bool SearchChild(ref List<uint> devices)
        {
            LastError = DeviceSDK.dsdk_search_child(HLib, HDevice, ref devices);
            return LastError == 0;
        }
        public virtual bool GetWorkModels(ref List<DSDK_WORK_MODEL> list)
        {
            LastError = DeviceSDK.dsdk_get_work_models_list(HLib, HDevice, ref list);
            return LastError == 0;
        }
        public virtual bool AddWorkModel(uint wmid, byte[] data)
        {
            LastError = DeviceSDK.dsdk_add_work_model(HLib, HDevice, wmid, data);
            return LastError == 0;
        }
        public virtual bool RemoveWorkModel(uint wmid)
        {
            LastError = DeviceSDK.dsdk_remove_work_model(HLib, HDevice, wmid);
            return LastError == 0;
        }
        public virtual bool IdentifyCard(UInt64 card)
        {
            LastError = DeviceSDK.dsdk_identify_card(HLib, HDevice, card);
            return LastError == 0;
        }
        public virtual bool AddDeviceAction(ref DSDK_DEVICE_ACTION action)
        {
            LastError = DeviceSDK.dsdk_add_device_action(HLib, HDevice, ref action);
            return LastError == 0;
        }
        public virtual bool RemoveDeviceAction(uint action_id)
        {
            LastError = DeviceSDK.dsdk_remove_device_action(HLib, HDevice, action_id);
            return LastError == 0;
        }
        public virtual bool GetLocalChanges(ref DSDK_USER_LOCAL_CHANGES changes)
        {
            LastError = DeviceSDK.dsdk_get_local_changes(HLib, HDevice, ref changes);
            return LastError == 0;
        }
        /// <summary>
        /// card defaults to 0 when only the user is given.
        /// </summary>
        public virtual bool ResetLocalChanges(uint user_id, ulong card=0)
        {
            LastError = DeviceSDK.dsdk_reset_local_changes(HLib, HDevice, user_id, card);
            return LastError == 0;
        }
        public virtual bool GetLocalChangesNewUser(uint user_id, ref DSDK_USER_LOCAL_CHANGES changes)
        {
            LastError = DeviceSDK.dsdk_get_local_changes_new_user(HLib, HDevice, user_id, ref changes);
            return LastError == 0;
        }
        /// <summary>
        /// ScanBiometric takes its template count from the first of these defaults: one template
        /// per scan. The second default sets no minimum quality.
        /// </summary>
        public virtual int EnrollTemplateCount() { return 1; }
        public virtual int EnrollMinTemplateQuality() { return 0; }
        #endregion
       
        #region device children
        /// <summary>
        /// Settable only here or in subclasses, and it must be non-null before SearchNewChildren
        /// adds to it. uninit disposes its entries.
        /// </summary>
        public List<AbstractDevice> Children { get; protected set; }
        public void SearchNewChildren()
        {
            // A device without the child-search feature returns without touching Children.
            if (!HasFeature(Features.SearchChildren))
                return;
            List<uint> devices = new List<uint>();
            SearchChild(ref devices);
            // Each call appends every valid child it finds; Children is neither cleared nor
            // checked for handles already present.
            foreach (uint handle in devices)
            {
                AbstractDevice new_one = null;
                DSDKTypes type = (DSDKTypes)DeviceSDK.dsdk_get_type(HLib, handle);
                // Handles whose type the SDK reports as invalid are logged to the console and
                // skipped.
                if (type == DSDKTypes.DSDK_Type_Invalid)
                {
                    Console.WriteLine(string.Format("wrong type for device handle {0}", handle));
                    continue;
                }
                // The factory may return null for a type it does not build; such handles are
                // skipped.
                new_one = DeviceFactory.CreateDevice(type, HLib, handle);
                if (new_one != null)
                    Children.Add(new_one);
            }
        }
        /// <summary>
        /// Relies on child types being numbered from 100, so a type with value 100 gives true and
        /// 99 gives false.
        /// </summary>
        public bool IsChildDevice { get { return (int)Type >= 100; } }
        #endregion

        // for device list box
        public override string ToString()
        {
            // The display name comes from the subclass's DeviceName.
            return DeviceName();
        }
        protected abstract string DeviceName();

        #region disposable things
        /// <summary>
        /// The finalizer and Dispose share uninit, which is guarded by HDevice so that removal
        /// happens at most once. A finalizer that runs after Dispose only prints.
        /// </summary>
        ~AbstractDevice()
        {
            uninit();
        }

        public void Dispose()
        {
            uninit();
        }

        private void uninit()
        {
            Console.WriteLine(String.Format("AbstractDevice uninit {0}, {1}", Type, HDevice));
            // After the first pass HDevice is 0, so repeated calls skip removal.
            if (HDevice != 0)
            {
                if (Children != null)
                {
                    // Children are disposed before the parent handle is removed, and the list is
                    // emptied so they are not disposed again through this parent.
                    foreach (AbstractDevice item in Children)
                        item.Dispose();
                    Children.Clear();
                }
                DeviceSDK.dsdk_remove_device(HLib, HDevice);
                // Zeroed so that a later Dispose or the finalizer does not remove the handle a
                // second time.
                HDevice = 0;
            }
        }
        #endregion

        // for config form
        public virtual string SysParamName(uint id)
        {
            // Config-form defaults: no name, no value choices, writable, and a null range, meaning
            // none is supplied.
            return string.Empty;
        }
        public virtual List<Tuple<int, string>> SysParamValues(uint id)
        {
            return new List<Tuple<int, string>>();
        }
        public virtual bool SysIsReadOnly(uint id)
        {
            return false;
        }
        public virtual Tuple<int, int> SysRanges(uint id)
        {
            return null;
        }

        /// <summary>
        /// Empty maps by default; subclasses with configurable IO return event and output codes
        /// mapped to their names.
        /// </summary>
        public virtual Dictionary<int, string> GetIOEventsDictionary()
        {
            return new Dictionary<int,string>();
        }
        public virtual Dictionary<int, string> GetIOOutsDictionary()
        {
            return new Dictionary<int, string>();
        }
        /// <summary>
        /// Shortcuts over HasFeature for the two IO config features.
        /// </summary>
        public bool hasIODevice()
        {
            return HasFeature(Features.IOConfigDevice);
        }
        public bool hasIOLevel()
        {
            return HasFeature(Features.IOConfigLevel);
        }

        // в брошенных библиотеках (которые переопределяют эту функцию) неправильные форматы:
        // sagem11 это биосмарт2, sagem9909 - это sagem
        // для библиотек с правильной информацией это функции не нужны.
        public virtual List<int> SupportedTemplFormatList()
        {
            // Empty by default, so this device lists no template formats.
            return new List<int>();
        }
    }
}
