/*
 * Represents one station on the serial line: it owns a Transport, starts it once the object tree
 * has been delivered, and maps transport events onto the station and its child devices. Until a
 * TREE_SEND_COMPLETE message reaches OnMessage, the transport is not started and all other actions
 * are ignored. Link changes are reported to the core and pushed down as unknown or normal state to
 * the descendants. Status and mode events are routed by station, line, device and channel address.
 * READ_CONFIG reloads the device tree from a file and sends the differences to the core.
 */
using CSharpRunUtils;
using CSharpRunUtils.IntellectTree;
using CSharpRunUtils.IntellectTree.Synchronization;
using ITV.Misc;
using QuadeDor.cerberus_run.Protocol;
using QuadeDor.cerberus_run.TreeBuilder;
using System;
using System.Collections.Generic;

namespace QuadeDor.cerberus_run.Devices
{
    class Cerberus : CerberusBase
    {
        private Transport _transport;
        private int _comPort;
        private int _timeout;
        /// <summary>
        /// Set by TREE_SEND_COMPLETE; it gates both transport start and command handling.
        /// </summary>
        private bool _treeSendComplete;

        #region IntellectObject

        public Cerberus()
        {
            _transport = new Transport();
            _transport.Connected += onConnected;
            _transport.Disconnected += onDisconnected;
            _transport.EventRecieved += onEventRecieved;

            _treeSendComplete = false;
        }

        public override void OnInit(Msg msg, bool isCreate)
        {
            base.OnInit(msg, isCreate);

            // Only a newly created station announces TREE_SEND_COMPLETE for itself; a repeated
            // INIT does not.
            if (isCreate)
            {
                App.Inst.SendMessage(this, "TREE_SEND_COMPLETE");
            }

            setParams(msg);
        }

        public override void OnSetParams(Msg msg)
        {
            base.OnSetParams(msg);
            setParams(msg);
        }

        /// <summary>
        /// Station id, COM port number and timeout come from the message. Once the tree is
        /// complete, each parameter change calls Start again with the new values.
        /// </summary>
        private void setParams(ITV.Misc.Msg msg)
        {
            StationId = msg.GetParamAsByte("_id");
            _comPort = msg.GetParamAsInt32("_com_port");
            _timeout = msg.GetParamAsInt32("_timeout");

            _transport.StationID = StationId;
            if (_treeSendComplete)
            {
                _transport.Start(_comPort, _timeout);
            }
        }

        public override void OnDisable()
        {
            base.OnDisable();
            release();
        }

        public override void OnDelete()
        {
            base.OnDelete();
            release();
        }

        public override void OnMessage(Msg msg)
        {
            if ((msg.Action == "TREE_SEND_COMPLETE") == true)
            {
                _treeSendComplete = true;
                _transport.Start(_comPort, _timeout);
                return;
            }

            if (_treeSendComplete == false)
            {
                return;
            }

            switch (msg.Action)
            {
                // Sends the local current time to this station.
                case "CMD_SET_TIME":
                    {
                        SendCommand(Packet.CommandSynchronizeTime(1, StationId, DateTime.Now));
                        break;
                    }

                // The transport is stopped while the file is read and started again afterwards.
                // readConfig catches its own exceptions, so the restart always follows.
                case "READ_CONFIG":
                    {
                        _transport.Stop();
                        string fileName = msg.GetParam("filename");
                        readConfig(fileName);
                        _transport.Start(_comPort, _timeout);
                        break;
                    }

                case "RECONNECT":
                    {
                        _transport.Stop();
                        _transport.Start(_comPort, _timeout);
                        break;
                    }

                default:
                    {
                        base.OnMessage(msg);
                        break;
                    }
            }
        }

        public override void Release()
        {
            base.Release();
            release();
        }

        /// <summary>
        /// Shared by disable, delete and release: it stops the link and detaches the handlers so
        /// the transport no longer calls into this object.
        /// </summary>
        private void release()
        {
            _transport.Stop();
            _transport.Connected -= onConnected;
            _transport.Disconnected -= onDisconnected;
            _transport.EventRecieved -= onEventRecieved;
        }

        #endregion

        public override CerberusAddress GetAddress()
        {
            return new CerberusAddress(StationId, 0, 0, 0);
        }

        internal Byte StationId { get; private set; }

        /// <summary>
        /// Only the station id and COM port are added; the timeout is not part of the synced data.
        /// </summary>
        public override SyncObject GetSyncObject()
        {
            SyncObject syncObject = base.GetSyncObject();

            syncObject.Address.Add("_id", new SyncParam(StationId, SyncParam.Types.Simple));
            syncObject.Options.Add("_com_port", new SyncParam(_comPort, SyncParam.Types.Simple));

            return syncObject;
        }

        #region Transport

        public Packet SendCommand(Packet packet)
        {
            return _transport.SendCommand(packet);
        }

        /// <summary>
        /// The core is told first, then the station and the CerberusBase objects found by
        /// FindAllChildren are set to unknown state.
        /// </summary>
        private void onDisconnected(object sender, EventArgs e)
        {
            App.Inst.SendMessage(this, "LOST_LINK");

            UnknownState();

            FindAllChildren<CerberusBase>(true).ForEach(x =>
            {
                x.UnknownState();
            });
        }

        private void onConnected(object sender, EventArgs e)
        {
            App.Inst.SendMessage(this, "NORMAL_LINK");

            NormalState();

            FindAllChildren<CerberusBase>(true).ForEach(y =>
            {
                y.NormalState();
            });
        }

        /// <summary>
        /// An event that addresses no known device is logged and dropped. For a status event,
        /// updateAndSendState runs once per matched device other than the station itself. Subframe
        /// types other than status and mode are ignored.
        /// </summary>
        private void onEventRecieved(object sender, EventRecievedEventArgs e)
        {
            var deviceList = getDeviceList(e.ApplicationUnit);

            if (deviceList.Count == 0)
            {
                Logging.Error("Unknown device: {0}", e.ApplicationUnit);
                return;
            }

            foreach (var device in deviceList)
            {
                switch (e.ApplicationUnit.SubFrameType)
                {
                    case ApplicationUnit.SubFrameTypes.Status:
                        {
                            device.SetState(e.ApplicationUnit.Status, e.ApplicationUnit.GetDateTime());
                            if (device != this)
                            {
                                updateAndSendState();
                            }

                            break;
                        }
                    case ApplicationUnit.SubFrameTypes.Mode:
                        {
                            device.SetMode(e.ApplicationUnit.Mode, e.ApplicationUnit.GetDateTime());
                            break;
                        }
                }
            }
        }

        private List<CerberusBase> getDeviceList(ApplicationUnit unit)
        {
            var list = new List<CerberusBase>();

            if (unit.StationAddress != StationId)
            {
                return list;
            }

            if (unit.LineAddress == 0) //Останов
            {
                list.Add(this);
                return list;
            }

            var deviceLevel1List = this.FindAllChildren<DeviceLevel1>(x => x.LineId == unit.LineAddress, false);
            if (unit.DeviceID == 0) //Все на линии
            {
                list.AddRange(deviceLevel1List);
                return list;
            }

            var deviceLevel2List = new List<DeviceLevel2>();
            deviceLevel1List.ForEach(x =>
            {
                deviceLevel2List.AddRange(x.FindAllChildren<DeviceLevel2>(y => y.DeviceId == unit.DeviceID, false));
            });
            if (unit.ChannelNumber == 0) //Все на устройстве
            {
                list.AddRange(deviceLevel2List);
                return list;
            }

            var deviceLevel3List = new List<DeviceLevel3>();
            deviceLevel2List.ForEach(x =>
            {
                deviceLevel3List.AddRange(x.FindAllChildren<DeviceLevel3>(y => y.ChannelId == unit.ChannelNumber, false));
            });
            list.AddRange(deviceLevel3List);

            return list;
        }

        #endregion

        #region Commands

        /// <summary>
        /// On a read failure, the reader's description is sent as param0 of READ_CONFIG_FAIL. On
        /// success, the current tree's sync data is compared with the file's, and each resulting
        /// message goes to the core before READ_CONFIG_SUCCESS.
        /// </summary>
        private void readConfig(string fileName)
        {
            try
            {
                Logging.Debug("Read Config: file name \"{0}\"", fileName);
                SyncObject syncObject;
                String description;
                if (DeviceTreeReader.Read(fileName, this.StationId, out syncObject, out description) == false)
                {
                    App.Inst.SendMessage(this, "READ_CONFIG_FAIL", description);
                    return;
                }

                var currentSyncObject = GetSyncObject();
                //send objects
                var msgList = Synchronizer.Synchronize(currentSyncObject, syncObject);
                msgList.ForEach(x =>
                {
                    App.Inst.SendMessage(x);
                });

                App.Inst.SendMessage(this, "READ_CONFIG_SUCCESS");
            }
            catch (Exception exc)
            {
                // Any exception, including one raised while sending, is logged and reported with a
                // localized generic text.
                Logging.Error(exc);

                App.Inst.SendMessage(this, "READ_CONFIG_FAIL", LocalResources.GetString(() => Properties.Resources.UnknownError));
            }
        }

        #endregion
    }
}
