/*
 * Connects to one networked access-control device and keeps its data in step with the host.
 * Restart turns the host's parameters into credential support flags and user filters, checks the
 * device address and starts an AsyncConnection. Commands from core messages and from the single
 * accepted extension session run as jobs queued on that connection; these jobs call BS2Net
 * connection methods and reply with core events or extension messages. Changes to time zones,
 * access levels, users and holidays take two stages: the intellect-side association storage is
 * updated at once, then a queued job writes to the device and, if that succeeds, copies the change
 * into the device-side storage. Any failure sets a flag stored through ITVRegInfo, and
 * calcAndUpdateState turns that flag and the connection state into the object state; device events
 * that nothing else handles become BS_UNHANDLED_EVENT messages.
 */
using Microsoft.Win32;
using SharpHandlers;
using SharpUtils;
using SupremaAmExtension.Fingerprints.Intellect;
using ITV.Misc;
using System;
using CSharpRunUtils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using BS2Net;
using System.Diagnostics;
using QuadeDor.zalrifen_run.Connection;
using QuadeDor.zalrifen_run.Properties;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.AM;
using QuadeDor.zalrifen_run.Utils.AM.UserFilters;
using QuadeDor.zalrifen_run.Utils.AssociationStorage;
using QuadeDor.zalrifen_run.Utils.Error;
using QuadeDor.zalrifen_run.Utils.Event;
using CSharpRunUtils.AssociationStorage;
using CSharpRunUtils.IntellectTree;
using QuadeDor.zalrifen_run.IntellectObjects.Base;

using Timezone = SharpUtils.Timezone;
using User = SharpUtils.User;
using Level = SharpUtils.Level;

namespace QuadeDor.zalrifen_run.IntellectObjects
{
    /// <summary>
    /// Each instance owns one AsyncConnection, two association storages and one synchronization
    /// flag. The storage files are named from CoreType and CoreId, while the connection and the
    /// flag also include the "guid" parameter of the creating message.
    /// </summary>
    internal class HostIntellectObject : AbstractDeviceIntellectObject
    {
        /// <summary>
        /// Filled once, when the type is initialized: the text form of every IPv4 unicast address
        /// on every local network interface. It is never refreshed afterwards. Restart refuses a
        /// device address found in this list.
        /// </summary>
        internal static List<string> _loopbackIPs =
            NetworkInterface.GetAllNetworkInterfaces().SelectMany(ni => ni.GetIPProperties().UnicastAddresses).
                Where(ua => ua.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).
                Select(ua => ua.Address.ToString()).ToList(); 

        /// <summary>
        /// Maps the integer "threshold" parameter of a face-capture request to an SDK enrollment
        /// threshold: 0 gives the disabled value and 1 to 9 give levels 1 to 9. faceCapture reads
        /// it with TryGetValue, so any other integer leaves the enum's default value in place.
        /// </summary>
        private static Dictionary<int, BS2NetFaceEnrollThreshold> _thresoldDictionary =
            new Dictionary<int, BS2NetFaceEnrollThreshold>
            {
                {0, BS2NetFaceEnrollThreshold.EnrollThreshold_Disabled},
                {1, BS2NetFaceEnrollThreshold.EnrollThreshold_Level1},
                {2, BS2NetFaceEnrollThreshold.EnrollThreshold_Level2},
                {3, BS2NetFaceEnrollThreshold.EnrollThreshold_Level3},
                {4, BS2NetFaceEnrollThreshold.EnrollThreshold_Level4},
                {5, BS2NetFaceEnrollThreshold.EnrollThreshold_Level5},
                {6, BS2NetFaceEnrollThreshold.EnrollThreshold_Level6},
                {7, BS2NetFaceEnrollThreshold.EnrollThreshold_Level7},
                {8, BS2NetFaceEnrollThreshold.EnrollThreshold_Level8},
                {9, BS2NetFaceEnrollThreshold.EnrollThreshold_Level9},
            };

        /// <summary>
        /// The one extension session currently accepted, or null when there is none. Capture and
        /// verification replies are sent to whatever this field holds when the queued job sends its
        /// reply, not to a session stored with the request.
        /// </summary>
        private SharpHandlers.ISession _extSession;

        /// <summary>
        /// Set to true in onAsyncConnectionConnected and to false in onAsyncConnectionDisconnected.
        /// It is volatile, so a read on another thread sees the latest write. Every command checks
        /// it first: on false it either reports a no-connection failure or only marks the host
        /// unsynchronized.
        /// </summary>
        private volatile bool _isConnected;

        /// <summary>
        /// The state last passed to SendSetState. calcAndUpdateState builds a fresh state and sends
        /// it only when it differs from this one, so repeated calls with nothing changed send
        /// nothing.
        /// </summary>
        private ObjectState _state;

        /// <summary>
        /// Records which time zones, access levels, lock/unlock zones and persons the device holds,
        /// and under which device ids. It is opened on AsyncConnection.Started and closed on
        /// Stopped, and each job writes to it only after the matching device call succeeded.
        /// GetUserAssociation reads it to turn a device user id back into a person.
        /// </summary>
        private readonly SupremaDataBaseAssociationStorage _deviceAssociationStorage;

        /// <summary>
        /// Intellect-side copy of the same associations. The first stage of each change updates it
        /// on the caller's thread, before any device job is queued. The generators read it to
        /// choose device ids; for example, UpdateTimeZone reuses the DeviceId it finds here.
        /// </summary>
        private readonly SupremaDataBaseAssociationStorage _intellectAssociationStorage;

        /// <summary>
        /// Key under which the flag is stored: "1" means unsynchronized and "0" means synchronized.
        /// It combines Suprema.Registry, an "Unsynchronized" part and CoreType_CoreId_guid, so two
        /// hosts differing only in guid keep separate flags.
        /// </summary>
        private readonly string _unsynchronizedKey;

        internal AsyncConnection AsyncConnection { get; private set; }

        internal bool IsConnected => _isConnected;

        /// <summary>
        /// Decides which people are generated for the device. Restart replaces the whole chain, and
        /// every user generator in AMGeneratorData receives it.
        /// </summary>
        internal IUserFilter UserFilter { get; private set; }

        /// <summary>
        /// Credential flags enabled through the "_support_*" parameters. Restart rebuilds them from
        /// None, so turning a parameter off removes its flag on the next restart.
        /// </summary>
        internal Support Support { get; private set; }

        /// <summary>
        /// Read again from the "_support_ex" parameter on every access, so a value stored by
        /// readOptions takes effect without any cached copy.
        /// </summary>
        internal BS2Support SupportEx
        {
            get { return (BS2Support)ItvParams.GetParamAsInt32("_support_ex"); }
        }

        /// <summary>
        /// Stored as an int in "_type" and narrowed through ushort before the enum cast, the same
        /// path readOptions uses when it writes (int)deviceInfo.Type.
        /// </summary>
        internal BS2NetDeviceType DeviceType
        {
            get { return (BS2NetDeviceType)(ushort)ItvParams.GetParamAsInt32("_type"); }
        }

        internal string Address => ItvParams.GetParam("_address");

        internal ushort Port => ItvParams.GetParamAs("_port", Convert.ToUInt16);

        /// <summary>
        /// Sets up a provisional filter using AccessLevelUserFilter(true) and an empty
        /// OrUserFilter; Restart later replaces it with one built from the parameters. Also creates
        /// both database files and the connection, but does not start the connection.
        /// </summary>
        public HostIntellectObject(Msg msg) : base(msg)
        {
            UserFilter = new AndUserFilter(
                new UserIdFilter(),
                new AccessLevelUserFilter(true),
                new OrUserFilter());
            Support = Support.None;

            initExtentionManager();

            _state = new ObjectState();

            // For example, CoreType "Host" and CoreId "7" give the files host_7_intellect.sdf and
            // host_7_device.sdf in the zalrifen folder under Modules32.
            var assemblyPath = Path.Combine(AppSetting.IntellectRoot.Modules32, "zalrifen");
            var intellectDataBase = Path.Combine(assemblyPath, CoreType.ToLower() + "_" + CoreId.ToLower() + "_intellect.sdf");
            var deviceDataBase = Path.Combine(assemblyPath, CoreType.ToLower() + "_" + CoreId.ToLower() + "_device.sdf");
            _intellectAssociationStorage = new SupremaDataBaseAssociationStorage();
            // Errors raised by either storage go to onInnerModuleError, which logs them and sends
            // INNER_MODULE_ERROR; they do not reach the caller as exceptions.
            _intellectAssociationStorage.Error += (s, e) => onInnerModuleError(s, e.Exception);
            _intellectAssociationStorage.CreateDataBase(intellectDataBase);
            _deviceAssociationStorage = new SupremaDataBaseAssociationStorage();
            _deviceAssociationStorage.Error += (s, e) => onInnerModuleError(s, e.Exception);
            _deviceAssociationStorage.CreateDataBase(deviceDataBase);
            // Unlike the database file names, this key includes the message guid and keeps the
            // original letter case of CoreType and CoreId.
            _unsynchronizedKey = Path.Combine(Suprema.Registry, "Unsynchronized", CoreType + "_" + CoreId + "_" + msg.GetParam("guid"));

            AsyncConnection = new AsyncConnection(CoreType, CoreId, msg.GetParam("guid"));
            // The device storage is opened and closed together with the connection, so it is only
            // open while jobs that write to it can run.
            AsyncConnection.Started += (s, e) => _deviceAssociationStorage.Open();
            AsyncConnection.Stopped += (s, e) => _deviceAssociationStorage.Close();
        }

        /// <summary>
        /// Order matters: the base class is set up first, then the unhandled-event handler is
        /// hooked and the intellect storage is opened. Restart runs last, so the connection starts
        /// only when the handler and the storage are in place.
        /// </summary>
        protected override void Initialize(Msg msg)
        {
            base.Initialize(msg);
            AsyncConnection.ReceiveUnhandled += asyncConnectionReceiveUnhandled;
            _intellectAssociationStorage.Open();
            Restart();
        }

        /// <summary>
        /// Any parameter change restarts the connection, because Restart reads the address, port
        /// and support flags fresh from the parameters.
        /// </summary>
        protected override void SetParams(Msg oldParams)
        {
            base.SetParams(oldParams);
            Restart();
        }

        /// <summary>
        /// The base class sees every message first; actions not listed in the switch are left to it
        /// and ignored here.
        /// </summary>
        protected override void ProcessMessage(Msg msg)
        {
            base.ProcessMessage(msg);

            switch (msg.Action)
            {
                case "WRITE_USERS":
                    WriteAllUsers();
                    break;
                case "SET_TIME":
                    SetTime();
                    break;

                case "READ_OPTIONS":
                    readOptions(msg);
                    break;
                case "SYNCH_TREE":
                    synchTree(msg);
                    break;
                case "CLEAR_LOG":
                    clearLog(msg);
                    break;
            }
        }

        /// <summary>
        /// The connection is stopped first; its Stopped handler closes the device storage. Only
        /// then are the event handler removed and the intellect storage closed.
        /// </summary>
        public override void Release()
        {
            AsyncConnection.Stop();
            AsyncConnection.ReceiveUnhandled -= asyncConnectionReceiveUnhandled;
            _intellectAssociationStorage.Close();
            base.Release();
        }

        protected override void onExtentionSessionEnded(ISession session)
        {
            // Clears the field only when the ending session is the accepted one; a rejected
            // session that ends leaves the current session in place.
            _extSession = (_extSession == session) ? null : _extSession;
        }

        /// <summary>
        /// The first session to start is accepted and kept. Any session started while one is held
        /// gets PEXT_SESSION_REJECTED, and onExtentionSessionMessage ignores its later messages.
        /// </summary>
        protected override void onExtentionSessionStarted(ISession session, Msg message)
        {
            if (_extSession == null)
            {
                _extSession = session;
                Log.Debug(string.Format("EVENT {0} method={1} msg={2}", "PEXT_SESSION_ACCEPTED", "onExtentionSessionStarted", message));
                sendExtentionMessage(_extSession, "PEXT_SESSION_ACCEPTED");
            }
            else
            {
                Log.Debug(string.Format("EVENT {0} method={1} msg={2}", "PEXT_SESSION_REJECTED", "onExtentionSessionStarted", message));
                sendExtentionMessage(session, "PEXT_SESSION_REJECTED");
            }
        }

        /// <summary>
        /// Messages from any session other than the accepted one are dropped without a reply.
        /// Actions from the accepted session that are not in the switch are logged and then
        /// ignored.
        /// </summary>
        protected override void onExtentionSessionMessage(ISession session, Msg message)
        {
            if (_extSession == session)
            {
                Log.Debug(string.Format("REACT {0} method={1} msg={2}", message.Action, "onExtentionSessionMessage", message));

                switch (message.Action)
                {
                    case "PEXT_FINGERPRINTS_CAPTURE":
                        fingerprintCapture(message);
                        break;
                    case "PEXT_FINGERPRINTS_VERIFICATION":
                        fingerprintVerification(message);
                        break;
                    case "PEXT_FACES_CAPTURE":
                        faceCapture(message);
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing until Root is initialized. Otherwise it stops the connection before
        /// rebuilding flags and filters. As a result, an invalid or conflicting address leaves the
        /// host stopped rather than still connected to its previous address.
        /// </summary>
        internal void Restart()
        {
            if (!Root.IsInitialized) return;

            AsyncConnection.Stop();

            Support = Support.None;

            // Each enabled credential adds both its Support flag and a matching filter to this OR
            // filter, so the flags and the filter chain always change together.
            OrUserFilter orUserFilter = new OrUserFilter();

            if (ItvParams.GetParamAsBool("_support_pin"))
            {
                Support |= Support.Pin;
                orUserFilter.Add(new PinUserFilter());
            }

            if (ItvParams.GetParamAsBool("_support_card"))
            {
                Support |= Support.Card;
                orUserFilter.Add(new CardUserFilter());
            }

            if (ItvParams.GetParamAsBool("_support_fingerprint"))
            {
                // For ACU_320, ACU_320_SA and ACU_32 the fingerprint parameter is ignored: neither
                // the flag nor the filter is added, even when "_support_fingerprint" is set.
                switch (DeviceType)
                {
                    case BS2NetDeviceType.ACU_320:
                    case BS2NetDeviceType.ACU_320_SA:
                    case BS2NetDeviceType.ACU_32:
                        break;
                    default:
                        Support |= Support.Finger;
                        orUserFilter.Add(new FingerprintUserFilter());
                        break;
                }
            }

            if (ItvParams.GetParamAsBool("_support_face"))
            {
                Support |= Support.Face;
                orUserFilter.Add(new Utils.AM.UserFilters.FaceUserFilter(false));
            }

            // The face-image and QR filters depend only on the device-reported SupportEx bits and
            // add no Support flag.
            if (SupportEx.HasFlag(BS2Support.Face_Image))
            {
                orUserFilter.Add(new Utils.AM.UserFilters.FaceUserFilter(true));
            }

            if (SupportEx.HasFlag(BS2Support.QrCode))
            {
                orUserFilter.Add(new QRUserFilter());
            }

            // Unlike the constructor's provisional chain, this one uses
            // AccessLevelUserFilter(false) together with the credential filters collected above.
            UserFilter = new AndUserFilter(
                new UserIdFilter(),
                new AccessLevelUserFilter(false),
                orUserFilter);

            IPAddress ipAddress;

            // Rejects an address that does not parse as an IP, that matches the pattern for the
            // unspecified, loopback or broadcast address, or that equals one of this machine's
            // addresses. In each case a SYSTEM_MESSAGE is sent and the connection stays stopped.
            if (!IPAddress.TryParse(Address, out ipAddress) ||
                Regex.IsMatch(Address, @"0.0.0.0|127.0.0.1|255.255.255.255") ||
                _loopbackIPs.Contains(Address))
            {
                SendCoreEvent("SYSTEM_MESSAGE", Resources.ErrorInvalidIPAddress, "Restart");
                return;
            }

            // Searches the whole tree under Root for another host with the same address. If one is
            // found, this host does not start and the message names the other host's CoreId; the
            // other host is left running.
            var otherDevice = Root.FindFirstChild<HostIntellectObject>(h => h.Address == Address && h!= this);

            if (otherDevice != null)
            {
                SendCoreEvent("SYSTEM_MESSAGE",String.Format(Resources.ErrorIPConflictWithFmt, otherDevice.CoreId), "Restart");
                return;
            }

            // Reached only after all checks pass; Address and Port are read from the parameters at
            // this moment.
            AsyncConnection.Start(Address, Port);
        }

        /// <summary>
        /// Fails at once when disconnected. Otherwise the device log is cleared in a job queued
        /// with AddPrime, and the outcome comes back as CLEAR_LOG_SUCCESS or CLEAR_LOG_FAIL.
        /// </summary>
        private void clearLog(Msg msg)
        {
            if (!_isConnected)
            {
                SendCoreEvent("CLEAR_LOG_FAIL", Resources.ErrorNoConnection, "clearLog");
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                var error = connection.ClearLog();
                log(string.Format("connection.ClearLog() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                // On success ResetLastEventId runs before the success event, so the connection's
                // stored event position is cleared together with the device log.
                if (error == BS2NetError.Success)
                {
                    AsyncConnection.ResetLastEventId();
                    SendCoreEvent("CLEAR_LOG_SUCCESS", "", "clearLog");
                }
                else
                {
                    SendCoreEvent("CLEAR_LOG_FAIL", BS2NetErrorHelper.GetString(error), "clearLog");
                }
            }, "clearLog");
        }

        /// <summary>
        /// Reads the device's own capability report and stores it in this object's parameters.
        /// Later reads of SupportEx and DeviceType, and the next Restart, use these stored values.
        /// </summary>
        private void readOptions(Msg msg)
        {
            if (!_isConnected)
            {
                SendCoreEvent("READ_OPTIONS_FAIL", Resources.ErrorNoConnection, "readOptions");
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                BS2NetSimpleDeviceInfo deviceInfo;
                BS2NetSimpleDeviceInfoEx simpleDeviceInfoEx;
                var error = connection.GetDeviceInfoEx(out deviceInfo, out simpleDeviceInfoEx);

                Log.Debug(string.Format("connection.GetDeviceInfoEx() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("READ_OPTIONS_FAIL", BS2NetErrorHelper.GetString(error), "readOptions");
                    return;
                }

                // The success event is sent before UpdateObject. Booleans are stored as "1" or
                // "0", matching the GetParamAsBool reads in Restart; "_support_ex" and "_type" are
                // stored as ints.
                SendCoreEvent("READ_OPTIONS_SUCCESS", "", "readOptions");
                UpdateObject(new Dictionary<string, object>
                {
                    { "_support_pin", deviceInfo.PinSupported ? "1" : "0" },
                    { "_support_card", deviceInfo.CardSupported ? "1" : "0" },
                    { "_support_fingerprint", deviceInfo.FingerSupported ? "1" : "0" },
                    { "_support_face", deviceInfo.FaceSupported ? "1" : "0" },
                    { "_support_ex", (int) simpleDeviceInfoEx.Supported },
                    { "_type", (int)deviceInfo.Type },
                    { "_id", deviceInfo.Id }
                });
            }, "readOptions");
        }

        /// <summary>
        /// Announces SYNCH_TREE, then in a queued job creates child objects for readers, slave
        /// devices and doors that the device reports but the tree lacks.
        /// </summary>
        private void synchTree(Msg msg)
        {
            if (!_isConnected)
            {
                SendCoreEvent("SYNCH_TREE_FAIL", Resources.ErrorNoConnection, "synchTree");
                return;
            }

            SendCoreEvent("SYNCH_TREE", "", "synchTree");

            AsyncConnection.AddPrime((connection, log) =>
            {
                //Сбор данных со связанных устройств
                BS2NetError error;

                // Categories run in this order: readers, then slave devices, then doors. The &&
                // operator stops at the first category that fails, so later categories are not
                // read, and error then holds the failing call's code for the fail event.
                if (syncTree<uint>(
                    "ZALRIFEN_READER",
                    connection.GetWiegandDevices,
                    r => r,
                    out error) &&
                    syncTree<BS2NetRs485SlaveDevice>(
                        "ZALRIFEN_SLAVE",
                        connection.GetSlaveDevice,
                        s => s.DeviceId,
                        out error) &&
                        syncTree<BS2NetDoor>(
                            "ZALRIFEN_DOOR",
                            connection.GetAllDoor,
                            d => d.DoorId,
                            out error))
                {
                    SendCoreEvent("SYNCH_TREE_SUCCESS", "", "synchTree");
                }
                else
                {
                    SendCoreEvent("SYNCH_TREE_FAIL", BS2NetErrorHelper.GetString(error), "synchTree");
                }
            }, "synchTree");
        }

        /// <summary>
        /// Matches the connection's list getters, such as GetAllDoor: each returns an error code
        /// and fills the list through an out parameter.
        /// </summary>
        private delegate BS2NetError GetObjectsDelegate<T>(out BS2NetList<T> items);

        /// <summary>
        /// Creates objects but never deletes any, so objects the device no longer reports stay in
        /// the tree. ErrorNotSupported counts as success, so a device lacking one kind of object
        /// does not stop the remaining categories.
        /// </summary>
        private bool syncTree<T>(string coreType, GetObjectsDelegate<T> getObjects, Func<T, uint> getObjectId, out BS2NetError error)
        {
            BS2NetList<T> objects;
            error = getObjects(out objects);

            if (error == BS2NetError.Success)
            {
                // A null list from the device counts as empty, so nothing is created for that
                // category.
                var afterIds =
                    from o in objects ?? new BS2NetList<T>()
                    select getObjectId(o);

                // Creates a child only when no descendant of the same coreType has that id. For
                // example, if the device reports doors 1, 2 and 3 and door 2 already exists, doors
                // 1 and 3 are created under this host's CoreId.
                foreach (uint id in afterIds.Where(id => FindFirstChild<AbstractDeviceIntellectObject>(o => o.Id == id && o.CoreType == coreType, true) == null))
                {
                    TreeBase.CreateObject(coreType, CoreId, new Dictionary<string, object> { { "_id", id } });
                }
            }

            return (error == BS2NetError.Success || error == BS2NetError.ErrorNotSupported);
        }

        /// <summary>
        /// Handles the extension's fingerprint capture request: scans one finger on the device,
        /// fetches the raw image, and replies with both template and image or with a fail message.
        /// </summary>
        private void fingerprintCapture(Msg msg)
        {
            if (!_isConnected)
            {
                sendFingerprintCaptureFail(msg, Resources.ErrorNoConnection);
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                // Only capture mode 0 is handled; any other mode gets a not-supported failure
                // before the device is touched.
                if (msg.GetParamAsInt32("capture_mode") != 0)
                {
                    sendFingerprintCaptureFail(msg, BS2NetErrorHelper.GetString(BS2NetError.ErrorNotSupported));
                    return;
                }

                // The requested quality is passed to ScanFingerprint, which also returns the
                // measured image quality sent back in the reply.
                var quality = msg.GetParamAs("quality", Convert.ToUInt32);

                var fingerprint = new BS2NetFingerprint();
                uint imageQuality;
                var error = connection.ScanFingerprint(0, quality, fingerprint, out imageQuality);

                log(string.Format("connection.ScanFingerprint() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                if (error != BS2NetError.Success)
                {
                    sendFingerprintCaptureFail(msg, BS2NetErrorHelper.GetString(error));
                    return;
                }

                BS2NetValueArray<byte> imageData;
                uint width, height;
                error = connection.GetLastFingerprintImage(out imageData, out width, out height);

                log(string.Format("connection.GetLastFingerprintImage() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                if (error != BS2NetError.Success)
                {
                    sendFingerprintCaptureFail(msg, BS2NetErrorHelper.GetString(error));
                    return;
                }

                // The raw image must hold exactly one byte per pixel. For example, a 300 by 400
                // image needs 120000 bytes; any other count gets a FormatError failure.
                if (width * height != imageData.Count)
                {
                    sendFingerprintCaptureFail(msg, Resources.FormatError);
                    return;
                }

                // The finger type is always Undefined, and only the first template slot, Data[0],
                // is returned.
                sendFingerprintCaptureSuccess(
                    msg,
                    FingerprintIntellectFingerTypes.Undefined,
                    imageData.ToArray(),
                    (int)width,
                    (int)height,
                    (int)imageQuality,
                    fingerprint.Data[0].ToArray());

            }, "fingerprintCapture");
        }

        /// <summary>
        /// Sends progress text for the capture identified by the request's operation_session_guid.
        /// </summary>
        private void sendFingerprintCaptureProcess(Msg sourceMsg, String text)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_PROCESS", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"text", text},
            });
        }

        /// <summary>
        /// Uses indexed keys with a single entry: count is 1 and every key ends in ".0". The raw
        /// pixels are first turned into a grayscale bitmap, encoded as BMP and then base64.
        /// </summary>
        private void sendFingerprintCaptureSuccess(
            Msg sourceMsg,
            FingerprintIntellectFingerTypes fingerType,
            byte[] imageData,
            int imageWidth,
            int imageHeight,
            int enrollQuality,
            byte[] template)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_SUCCESS", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"count", 1},
                {String.Format("finger_type.{0}", 0), (int)fingerType},
                {String.Format("template.{0}", 0), Convert.ToBase64String(template)},
                {String.Format("image.{0}", 0), Convert.ToBase64String(bitmapToByteArray(rawDataToBitmap(imageData, imageWidth, imageHeight)))},
                {String.Format("has_quality.{0}", 0), true},
                {String.Format("quality.{0}", 0), enrollQuality},
            });
        }

        /// <summary>
        /// Every failure path of fingerprintCapture ends here; the reply carries the request's
        /// operation_session_guid so the receiver can match it.
        /// </summary>
        private void sendFingerprintCaptureFail(Msg sourceMsg, String error)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_FAIL", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                { "error", error },
            });
        }

        /// <summary>
        /// Builds an 8-bit indexed bitmap from raw bytes laid out one byte per pixel, row after
        /// row, with width times height bytes in total.
        /// </summary>
        private Bitmap rawDataToBitmap(byte[] data, int width, int height)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            var palette = bitmap.Palette;

            // Palette entry i gets grey level i, so each raw byte value is shown as that shade of
            // grey.
            for (var i = 0; i < 255; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }

            bitmap.Palette = palette;

            //Write raw
            var bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            var ptr = bitmapData.Scan0;

            // Rows are copied one at a time because the bitmap's Stride is the row length padded
            // for alignment and can exceed width; for example, a 301-pixel row sits in a 304-byte
            // stride.
            for (var i = 0; i < height; i++)
            {
                Marshal.Copy(data, i * width, ptr + i * bitmapData.Stride, width);
            }

            bitmap.UnlockBits(bitmapData);

            return bitmap;
        }

        /// <summary>
        /// Encodes the bitmap as a BMP file in memory, header and palette included, and returns the
        /// stream's buffer.
        /// </summary>
        private byte[] bitmapToByteArray(Bitmap bitmap)
        {
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Bmp);

                return ms.GetBuffer();
            }
        }

        /// <summary>
        /// Checks pairs of fingerprint templates against each other on the device. All templates
        /// are decoded first, so a malformed request fails before any device call.
        /// </summary>
        private void fingerprintVerification(Msg msg)
        {
            if (!_isConnected)
            {
                sendFingerprintVerificationFail(msg, Resources.ErrorNoConnection);
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                var templates = new List<Tuple<byte[], byte[]>>();
                // With a count of zero or less, both loops are skipped and the reply is a success
                // with an empty result list.
                var verificationCount = msg.GetParamAsInt32("count");

                for (var verificationIndex = 0; verificationIndex < verificationCount; verificationIndex++)
                {
                    Tuple<byte[], byte[]> tuple;

                    // A missing or invalid base64 template at any index aborts the whole request
                    // with FormatError, and nothing is sent to the device.
                    try
                    {
                        tuple = Tuple.Create(
                            Convert.FromBase64String(msg.GetParam(String.Format("template1.{0}", verificationIndex))),
                            Convert.FromBase64String(msg.GetParam(String.Format("template2.{0}", verificationIndex))));
                    }
                    catch
                    {
                        sendFingerprintVerificationFail(msg, Resources.FormatError);
                        return;
                    }

                    templates.Add(tuple);
                }

                var verificationList = new List<bool>();

                // Each pair fills slots Data[0] and Data[1] of a single BS2NetFingerprint, which
                // VerifyFingerprint then checks.
                for (var verificationIndex = 0; verificationIndex < templates.Count; verificationIndex++)
                {
                    BS2NetFingerprint fingerprint = new BS2NetFingerprint();
                    fingerprint.Data[0].Fill(templates[verificationIndex].Item1);
                    fingerprint.Data[1].Fill(templates[verificationIndex].Item2);
                    
                    var error = connection.VerifyFingerprint(fingerprint);
                    log(string.Format("connection.VerifyFingerprint() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                    // FingerprintNotMatched counts as a valid "no match" result. Any error other
                    // than this or Success aborts the remaining pairs, and no partial results are
                    // sent.
                    if (error == BS2NetError.FingerprintNotMatched)
                    {
                        verificationList.Add(false);
                    }
                    else if (error == BS2NetError.Success)
                    {
                        verificationList.Add(true);
                    }
                    else
                    {
                        sendFingerprintVerificationFail(msg, BS2NetErrorHelper.GetString(error));
                        return;
                    }
                }

                sendFingerprintVerificationSuccess(msg, verificationList);
            }, "fingerprintVerification");
        }

        /// <summary>
        /// One set of keys per pair, with index i. A match score is never provided: has_match_score
        /// is false and match_score is 0.
        /// </summary>
        private void sendFingerprintVerificationSuccess(Msg sourceMsg, List<bool> verificationList)
        {
            var params_ = new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"count", verificationList.Count}
            };

            for (int i = 0; i < verificationList.Count; i++)
            {
                params_[String.Format("has_match_result.{0}", i)] = true;
                params_[String.Format("match_result.{0}", i)] = verificationList[i];

                params_[String.Format("has_match_score.{0}", i)] = false;
                params_[String.Format("match_score.{0}", i)] = 0;
            }

            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_VERIFICATION_SUCCESS", params_);
        }

        private void sendFingerprintVerificationFail(Msg sourceMsg, String error)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_VERIFICATION_FAIL", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                { "error", error },
            });
        }

        /// <summary>
        /// Captures a face on the device using the SDK call that suits the device's face support,
        /// and replies with templates and images or with a fail message.
        /// </summary>
        private void faceCapture(Msg msg)
        {
            if (!_isConnected)
            {
                sendFaceCaptureFail(msg, Resources.ErrorNoConnection);
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                BS2NetFaceEnrollThreshold enrollThreshold;
                // A threshold outside 0 to 9 is not rejected; the lookup fails and the enum's
                // default value is used.
                _thresoldDictionary.TryGetValue(msg.GetParamAsInt32("threshold"), out enrollThreshold);

                try
                {
                    BS2NetError error;

                    // The order of checks matters: the Face flag from "_support_face", or the
                    // FTP_V1 bit, selects ScanFace even when FTP_V2 is also set. ScanFaceEx is
                    // used only when FTP_V2 is the sole match.
                    if (Support.HasFlag(Support.Face) || SupportEx.HasFlag(BS2Support.Support_FTP_V1))
                    {
                        var face = new BS2NetFace();
                        error = connection.ScanFace(face, enrollThreshold);

                        log(string.Format("connection.ScanFace() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                        if (error == BS2NetError.Success)
                        {
                            sendFaceCaptureSuccess(msg, face);
                            return;
                        }
                    }
                    else if (SupportEx.HasFlag(BS2Support.Support_FTP_V2))
                    {
                        var faceEx = new BS2NetFaceEx();
                        error = connection.ScanFaceEx(faceEx, enrollThreshold);

                        log(string.Format("connection.ScanFaceEx() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                        if (error == BS2NetError.Success)
                        {
                            sendFaceExCaptureSuccess(msg, faceEx);
                            return;
                        }
                    }
                    else
                    {
                        log("faceCapture() Not supported");
                        sendFaceCaptureFail(msg, Resources.BS2NetError_ErrorNotSupported);
                        return;
                    }

                    // Reached only when the chosen scan returned an error, and reports that
                    // error's text; success paths return earlier.
                    sendFaceCaptureFail(msg, BS2NetErrorHelper.GetString(error));
                }
                catch (Exception e)
                {
                    log("faceCapture() Error=" + e.Message);
                    sendFaceCaptureFail(msg, e.Message);
                }
            }, "faceCapture");
        }

        /// <summary>
        /// Sends progress text for the face capture identified by the request's
        /// operation_session_guid.
        /// </summary>
        private void sendFaceCaptureProcess(Msg sourceMsg, String text)
        {
            sendExtentionMessage(_extSession, "PEXT_FACES_CAPTURE_PROCESS", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"text", text},
            });
        }

        /// <summary>
        /// Sends the reply for a ScanFace result. is_template_ex 0 tells the receiver the templates
        /// are in the plain format.
        /// </summary>
        private void sendFaceCaptureSuccess(Msg sourceMsg, BS2NetFace face)
        {
            // Bounds the count by the array length. For example, NumOfTemplate 5 with only 3
            // template entries sends 3 templates.
            var templateCount = Math.Min(face.NumOfTemplate, face.TemplateData.Count);
            var params_ = new Dictionary<String, Object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"count", templateCount},
                {"is_template_ex", 0},
            };

            for (var templateIndex = 0; templateIndex < templateCount; templateIndex++)
            {
                params_.Add(
                    String.Format("template.{0}", templateIndex),
                    Convert.ToBase64String(face.TemplateData[templateIndex].ToArray())
                    );
            }

            // image carries the whole ImageData buffer, while image_len carries the length the
            // device reported for it.
            params_.Add(
                "image",
                Convert.ToBase64String(face.ImageData.ToArray()));

            params_.Add(
                "image_len",
                face.ImageLen);

            sendExtentionMessage(_extSession, "PEXT_FACES_CAPTURE_SUCCESS", params_);
        }

        /// <summary>
        /// Sends the reply for a ScanFaceEx result: is_template_ex is 1, each template has an is_ir
        /// flag, and the infrared image and its length are added.
        /// </summary>
        private void sendFaceExCaptureSuccess(Msg sourceMsg, BS2NetFaceEx faceEx)
        {
            // Bounded the same way as in sendFaceCaptureSuccess: the smaller of NumOfTemplate and
            // the number of entries in TemplateEx.
            var templateCount = Math.Min(faceEx.NumOfTemplate, faceEx.TemplateEx.Count);
            var params_ = new Dictionary<String, Object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                {"count", templateCount},
                {"is_template_ex", 1},
            };

            for (var templateIndex = 0; templateIndex < templateCount; templateIndex++)
            {
                params_.Add(
                    String.Format("template.{0}", templateIndex),
                    Convert.ToBase64String(faceEx.TemplateEx[templateIndex].Data.ToArray()));

                params_.Add(
                    String.Format("template.{0}.is_ir", templateIndex),
                    faceEx.TemplateEx[templateIndex].IsIR);
            }

            params_.Add(
                "image",
                Convert.ToBase64String(faceEx.ImageData.ToArray()));

            params_.Add(
                "image_len",
                faceEx.ImageLen);

            params_.Add(
                "ir_image",
                Convert.ToBase64String(faceEx.IrImageData.ToArray()));

            params_.Add(
                "ir_image_len",
                faceEx.IrImageLen);

            sendExtentionMessage(_extSession, "PEXT_FACES_CAPTURE_SUCCESS", params_);
        }

        /// <summary>
        /// Every face-capture failure, including exceptions thrown during the scan, ends here with
        /// the request's operation_session_guid.
        /// </summary>
        private void sendFaceCaptureFail(Msg sourceMsg, String error)
        {
            sendExtentionMessage(_extSession, "PEXT_FACES_CAPTURE_FAIL", new Dictionary<string, object>
            {
                {"operation_session_guid", sourceMsg.GetParam("operation_session_guid")},
                { "error", error },
            });
        }

        /// <summary>
        /// Rewrites everything on the device: generates all data, stores it on the intellect side,
        /// then queues a job that clears the device and writes it all back. The call blocks until
        /// that job finishes.
        /// </summary>
        public void WriteAllUsers()
        {
            if (!_isConnected)
            {
                SendCoreEvent("WRITE_USERS_FAIL", Resources.ErrorNoConnection, "WriteAllUsers");
                return;
            }

            // Announced before the data is generated; further WRITE_USERS events carry progress or
            // slow-operation warnings.
            SendCoreEvent("WRITE_USERS", "", "WriteAllUsers");

            //-----------------------
            //Подготовка данных
            //-----------------------
            List<AMGenerateResult<int, uint, BS2NetSchedule>> timeZoneList;
            List<AMGenerateResult<int, uint, Tuple<BS2NetAccessLevel, BS2NetAccessGroup>>> accessLevelList;
            List<AMGenerateResult<string, uint, BS2NetScheduledLockUnlockZone>> lockUnlockZones;
            List<AMGenerateResult<string, string, BS2NetUserFaceExBlob>> userList;
            BS2NetHolidayGroup[] holidayGroups;

            // All lists come from this host's current UserFilter, Support and SupportEx, so they
            // reflect the last Restart.
            AMGeneratorData.GenerateAll(this, UserFilter, Support, SupportEx, out holidayGroups, out timeZoneList, out accessLevelList, out lockUnlockZones, out userList);

            // Each generated list becomes an association collection. These same collection objects
            // are written to both storages, and the duplicate-card branch below edits
            // personCollection in place.
            var timeZoneCollection = AssociationCollection.ToAssociationCollection(timeZoneList, x => x.Association);
            var accessLevelCollection = AssociationCollection.ToAssociationCollection(accessLevelList, x => x.Association);
            var lockUnlockZoneCollection = AssociationCollection.ToAssociationCollection(lockUnlockZones, x => x.Association);
            var personCollection = AssociationCollection.ToAssociationCollection(userList, x => x.Association);

            // The intellect side is replaced before the device is touched. If a device step fails
            // later, it already holds the new data while the device storage keeps its old
            // contents, and the host is flagged unsynchronized.
            _intellectAssociationStorage.SetAllTimeZones(timeZoneCollection);
            _intellectAssociationStorage.SetAllAccessLevels(accessLevelCollection);
            _intellectAssociationStorage.SetAllScheduleLockUnlockZones(lockUnlockZoneCollection);
            _intellectAssociationStorage.SetAllPersons(personCollection);

            //-----------------------
            //Запись в устройство
            //-----------------------
            using (var mre = new ManualResetEvent(false))
            {
                // The whole job runs inside try/finally so the waiting thread is released however
                // the job ends.
                AsyncConnection.Add((connection, log) =>
                {
                    try
                    {
                        //Очистка всех данных
                        {
                            BS2NetError error = BS2NetError.Success;

                            // Removals run in this order, and the first one to fail aborts the job
                            // before anything is written, so the device may be left partly
                            // cleared.
                            foreach (var func in new Func<BS2NetError>[]
                            { 
                                connection.RemoveAllScheduledLockUnlockZone,
                                connection.RemoveAllAccessSchedule,
                                connection.RemoveAllAccessGroup,
                                connection.RemoveAllAccessLevel,
                                connection.RemoveAllHolidayGroup,
                                connection.RemoveAllUser
                            })
                            {
                                // The method name of the delegate, for example RemoveAllUser, is
                                // written to the log line together with the error.
                                var funcName = func.GetMethodInfo()?.Name;
                                error = func();
                                log(string.Format("{0}:{1}:{2}", funcName, error, BS2NetErrorHelper.GetString(error)));

                                if (error != BS2NetError.Success)
                                {
                                    SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error), "WriteAllUsers");
                                    onUnsynchronized();
                                    return;
                                }
                            }
                        }

                        //Запись данных
                        log(string.Format("timeZoneList.Count={0}:accessLevelList.Count={1}:lockUnlockList.Count={2}:userList.Count={3}",
                                timeZoneList.Count,
                                accessLevelList.Count,
                                lockUnlockZones.Count,
                                userList.Count));

                        //Расчитаем общее количество шагов выполнения
                        int workCount = timeZoneList.Count + accessLevelList.Count * 2 + lockUnlockZones.Count + userList.Count;

                        //Запись
                        using (var progressReport = new ProgressReport(workCount, TimeSpan.FromSeconds(5)))
                        {
                            // ProgressReport raises a progress event every five seconds. workCount
                            // counts each access level twice, once for its level and once for its
                            // group: 3 schedules, 2 levels, 1 zone and 10 users give 3 + 4 + 1 +
                            // 10 = 18 steps.
                            progressReport.Report += p => SendCoreEvent("WRITE_USERS", string.Format(Resources.Progress, p), "WriteAllUsers");
                            progressReport.Start();

                            // Holiday groups are written first, even when the array is empty; a
                            // failure here aborts before any schedule is written.
                            var holidayError = connection.SetHolidayGroup(holidayGroups);
                            log(string.Format("SetHolidayGroup:{0}:{1}:holidayGroups.Length={2}",
                                holidayError,
                                BS2NetErrorHelper.GetString(holidayError),
                                holidayGroups.Length));

                            if (holidayError != BS2NetError.Success)
                            {
                                SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(holidayError), "WriteAllUsers");
                                onUnsynchronized();
                                return;
                            }

                            //Запись временных расписаний
                            if (timeZoneList.Count > 0)
                            {
                                // All schedules go in one batch, and progress advances by their
                                // count only after the device accepts them.
                                var schList = new BS2NetList<BS2NetSchedule>(timeZoneList.Select(t => t.Data));

                                BS2NetError error = connection.SetAccessSchedule(schList);
                                log(string.Format("SetAccessSchedule:{0}:{1}:schList.Count={2}",
                                    error,
                                    BS2NetErrorHelper.GetString(error),
                                    schList.Count));

                                if (error != BS2NetError.Success)
                                {
                                    SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error), "WriteAllUsers");
                                    onUnsynchronized();
                                    return;
                                }

                                progressReport.Increment(timeZoneList.Count);
                            }

                            //Запись уровней доступа
                            if (accessLevelList.Count > 0)
                            {
                                // Levels and groups come from the same generated tuple and are
                                // written level batch first; each batch advances progress by
                                // accessLevelList.Count, which matches the doubled weight in
                                // workCount.
                                var alList = new BS2NetList<BS2NetAccessLevel>(accessLevelList.Select(x => x.Data.Item1));

                                BS2NetError error = connection.SetAccessLevel(alList);
                                log(string.Format("SetAccessLevel:{0}:{1}:alList.Count={2}",
                                    error,
                                    BS2NetErrorHelper.GetString(error),
                                    alList.Count));

                                if (error != BS2NetError.Success)
                                {
                                    SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error), "WriteAllUsers");
                                    onUnsynchronized();
                                    return;
                                }

                                progressReport.Increment(accessLevelList.Count);

                                var agList = new BS2NetList<BS2NetAccessGroup>(accessLevelList.Select(x => x.Data.Item2));

                                error = connection.SetAccessGroup(agList);
                                log(string.Format("SetAccessGroup:{0}:{1}:agList.Count={2}",
                                    error,
                                    BS2NetErrorHelper.GetString(error),
                                    agList.Count));

                                if (error != BS2NetError.Success)
                                {
                                    SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error), "WriteAllUsers");
                                    onUnsynchronized();
                                    return;
                                }

                                progressReport.Increment(accessLevelList.Count);
                            }

                            //Запись временных интервалов блокировок
                            if (lockUnlockZones.Count > 0)
                            {
                                // Lock/unlock zones are sent as one array, and progress advances
                                // by their count on success.
                                BS2NetScheduledLockUnlockZone[] bs2NetScheduledLockUnlockZone = lockUnlockZones.Select(x => x.Data).ToArray();

                                var error = connection.SetScheduledLockUnlockZone(bs2NetScheduledLockUnlockZone);
                                log(string.Format("SetScheduledLockUnlockZone:{0}:{1}:alList.Count={2}",
                                    error,
                                    BS2NetErrorHelper.GetString(error),
                                    bs2NetScheduledLockUnlockZone.Length));

                                if (error != BS2NetError.Success)
                                {
                                    SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error), "WriteAllUsers");
                                    onUnsynchronized();
                                    return;
                                }

                                progressReport.Increment(lockUnlockZones.Count);
                            }

                            //Запись пользователей
                            foreach (var user in userList)
                            {
                                // Label used in log lines and events, for example "[12] Name".
                                var logUser = "[" + user.Association.IntellectId + "] " + user.Data.UserName;

                                // The photo is processed before enrollment, but its result is only
                                // logged: when the photo cannot be read or converted,
                                // processPersonPhoto sets NumFaces to 0 and the user is still
                                // enrolled.
                                var photoCode = processPersonPhoto(log, connection, user);
                                log(string.Format("processPersonPhoto:{0}:{1}:{2}",photoCode, BS2NetErrorHelper.GetString(photoCode), logUser));

                                // Users are enrolled one at a time so that each error can name the
                                // user it belongs to.
                                var enrolUserList = new BS2NetList<BS2NetUserFaceExBlob> { user.Data };

                                var error = connection.EnrolUserFaceEx(enrolUserList);
                                log(string.Format("EnrolUserFaceEx:{0}:{1}:{2}",
                                    error,
                                    BS2NetErrorHelper.GetString(error),
                                    logUser));

                                switch (error)
                                {
                                    // A duplicated card does not stop the run: the user is
                                    // reported, the host is flagged, and the user is removed from
                                    // personCollection so the device storage will not list them.
                                    // The loop then moves on to the next user.
                                    case BS2NetError.ErrorDuplicatedCard:
                                        SendCoreEvent("ADD_USER_FAIL", BS2NetErrorHelper.GetString(error) + " " + logUser, "WriteAllUsers");
                                        onUnsynchronized();
                                        personCollection.RemoveByIntellectId(user.Association.IntellectId);
                                        break;

                                    case BS2NetError.Success:
                                        break;

                                    // Any other enrollment error abandons the remaining users and
                                    // skips the device storage rewrite.
                                    default:
                                        SendCoreEvent("WRITE_USERS_FAIL", BS2NetErrorHelper.GetString(error) + " " + logUser, "WriteAllUsers");
                                        onUnsynchronized();
                                        return;
                                }

                                progressReport.Increment(1);
                            }

                            // Reached only when every batch succeeded and no user error other than
                            // a duplicated card occurred.
                            progressReport.Stop();
                        }

                        //-----------------------
                        //Запись в KYM 
                        //-----------------------
                        {
                            //Полная записать SDF в первоначальное состояние
                            log("SetAllTimeZones");
                            // The device storage is rebuilt from the same collections, only after
                            // all device writes succeeded. personCollection no longer contains
                            // users refused for a duplicated card.
                            _deviceAssociationStorage.SetAllTimeZones(timeZoneCollection);
                            log("SetAllAccessLevels");
                            _deviceAssociationStorage.SetAllAccessLevels(accessLevelCollection);
                            log("SetAllScheduleLockUnlockZones");
                            _deviceAssociationStorage.SetAllScheduleLockUnlockZones(lockUnlockZoneCollection);
                            log("SetAllPersons");
                            _deviceAssociationStorage.SetAllPersons(personCollection);
                            log("onSynchronized");
                            // A user refused for a duplicated card leaves the host unsynchronized.
                            if (personCollection.Count() == userList.Count)
                            {
                                onSynchronized();
                            }

                            SendCoreEvent(
                                "WRITE_USERS_SUCCESS",
                                string.Format(
                                    Resources.WriteUsersInfo,
                                    timeZoneList.Count,
                                    accessLevelList.Count,
                                    userList.Count,
                                    userList.Sum(x => x.Data.User.NumCards),
                                    userList.Sum(x => x.Data.User.NumFingers),
                                    userList.Sum(x => x.Data.User.NumFaces)
                                    ),
                                "WriteAllUsers");
                        }
                    }
                    finally
                    {
                        // Releases WriteAllUsers even when the job returns early or throws, so the
                        // wait loop below always ends once the job has run.
                        mre.Set();
                    }
                }, "WriteAllUsers");

                // No timeout applies: every 30 seconds without completion sends a warning and
                // waits again, for as long as the job takes.
                while (!mre.WaitOne(TimeSpan.FromSeconds(30)))
                {
                    SendCoreEvent("WRITE_USERS", Resources.WarningOperationIsTakingTooLong, "WriteAllUsers");
                }
            }

            // Queued after the write completes, whether it succeeded or not, so the operator list
            // always follows the new user set.
            updateOperators();
        }

        /// <summary>
        /// When disconnected, only the unsynchronized flag is set and no event is sent. Otherwise
        /// the holiday groups are built on the caller's thread and written in a queued job.
        /// </summary>
        public void SetHolidays(List<DateTime> holidays)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            // Built outside the job, so the job writes exactly the list computed from the holidays
            // passed in.
            var holidayGroups = AMGeneratorData.GenerateHolidayGroups(holidays);

            AsyncConnection.Add((connection, log) =>
            {
                // Repeats SetHolidayGroup only on Timeout, up to three attempts; see
                // retryIfTimeout.
                var error = retryIfTimeout(() =>
                {
                    var error_ = connection.SetHolidayGroup(holidayGroups);
                    log(String.Format("SetHolidayGroup:{0}:{1}", error_,
                        BS2NetErrorHelper.GetString(error_)));
                    return error_;
                });

                if (error == BS2NetError.Success)
                {
                    SendCoreEvent("SET_HOLIDAYS_SUCCESS", "", "SetHolidays");
                }
                else
                {
                    SendCoreEvent("SET_HOLIDAYS_FAIL", BS2NetErrorHelper.GetString(error), "SetHolidays");
                    onUnsynchronized();
                }
            }, "SetHolidays");
        }

        /// <summary>
        /// Adds one time zone in two stages. First the intellect storage is updated on the caller's
        /// thread; then a queued job writes the schedule to the device and mirrors it into the
        /// device storage. A failure in either stage sets the unsynchronized flag.
        /// </summary>
        public void AddTimeZone(Timezone timeZone)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var timeZoneGenerateResult = AMGeneratorData.GenerateTimeZone(
                timeZone,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            // A null result ends the call with no event and no change to either storage.
            if (timeZoneGenerateResult == null)
            {
                return;
            }

            // If the intellect-side add fails, the call stops before any device job is queued.
            var resultOne = _intellectAssociationStorage.AddTimeZone(timeZoneGenerateResult.Association);

            if (!resultOne)
            {
                SendCoreEvent("ADD_TIME_ZONE_FAIL", Resources.IntellectUnsynchronizationData, "AddTimeZone");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((connection, log) =>
            {
                var logSchedule = String.Format("[{0}] {1}",
                    timeZoneGenerateResult.Association.IntellectId,
                    timeZoneGenerateResult.Data.Name);

                // The schedule is sent alone in a one-item list; only Timeout triggers another
                // attempt.
                var error = retryIfTimeout(() =>
                {
                    var error_ = connection.SetAccessSchedule(new BS2NetList<BS2NetSchedule> { timeZoneGenerateResult.Data });
                    log(String.Format("SetAccessSchedule:{0}:{1}:{2}", error_, BS2NetErrorHelper.GetString(error_), logSchedule));
                    return error_;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("ADD_TIME_ZONE_FAIL", BS2NetErrorHelper.GetString(error), "AddTimeZone");
                    onUnsynchronized();
                    return;
                }

                // The device storage changes only after the device accepted the schedule, so it
                // never lists a schedule the device refused.
                var resultTwo = _deviceAssociationStorage.AddTimeZone(timeZoneGenerateResult.Association);
                log(String.Format("AddTimeZone:{0}:{1}", resultTwo, logSchedule));

                if (!resultTwo)
                {
                    SendCoreEvent("ADD_TIME_ZONE_FAIL", Resources.DeviceUnsynchronizationData, "AddTimeZone");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("ADD_TIME_ZONE_SUCCESS", timeZoneGenerateResult.Association.Name, "AddTimeZone");
            }, "AddTimeZone");
        }

        /// <summary>
        /// Removes a time zone in the same two stages. The intellect storage returns the removed
        /// association, and its DeviceId addresses the device while its IntellectId addresses the
        /// device storage.
        /// </summary>
        public void DeleteTimeZone(Timezone timeZone)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            Association<int, uint> intelelctRemoveTimeZoneResult = _intellectAssociationStorage.RemoveTimeZone(timeZone.Number);

            // Null means the time zone was not stored on the intellect side, so there is nothing
            // to remove and the call ends silently.
            if (intelelctRemoveTimeZoneResult == null)
            {
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((connection, log) =>
            {
                var logSchedule = String.Format("[{0}]",
                    intelelctRemoveTimeZoneResult.IntellectId);

                var error = retryIfTimeout(() =>
                {
                    var error_ = connection.RemoveAccessSchedule(new BS2NetList<uint> { intelelctRemoveTimeZoneResult.DeviceId });
                    log(String.Format("RemoveAccessSchedule:{0}:{1}:{2}", error_, BS2NetErrorHelper.GetString(error_), logSchedule));
                    return error_;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("DELETE_TIME_ZONE_FAIL", BS2NetErrorHelper.GetString(error), "DeleteTimeZone");
                    onUnsynchronized();
                    return;
                }

                // Removed from the device storage only after the device confirmed the removal.
                var deviceRemoveTimeZoneResult = _deviceAssociationStorage.RemoveTimeZone(intelelctRemoveTimeZoneResult.IntellectId);
                log(String.Format("RemoveTimeZone:{0}:{1}", deviceRemoveTimeZoneResult != null, logSchedule));

                if (deviceRemoveTimeZoneResult == null)
                {
                    SendCoreEvent("DELETE_TIME_ZONE_FAIL", Resources.DeviceUnsynchronizationData, "DeleteTimeZone");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("DELETE_TIME_ZONE_SUCCESS", intelelctRemoveTimeZoneResult.Name, "DeleteTimeZone");
            }, "DeleteTimeZone");
        }

        /// <summary>
        /// Chooses an action from the stored data: no stored association leads to AddTimeZone, and
        /// a generator result of null leads to DeleteTimeZone. Otherwise the same device schedule
        /// is overwritten.
        /// </summary>
        public void UpdateTimeZone(Timezone oldTimeZone, Timezone newTimeZone)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var intellectFindTimeZoneResult = _intellectAssociationStorage.FindTimeZoneByIntellectId(newTimeZone.Number);

            if (intellectFindTimeZoneResult == null)
            {
                AddTimeZone(newTimeZone);
                return;
            }

            // The stored DeviceId is passed in, so the new schedule replaces the old one under the
            // same device id instead of taking a new id.
            var timeZoneGenerateResult = AMGeneratorData.GenerateTimeZone(
                intellectFindTimeZoneResult.DeviceId,
                newTimeZone,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            if (timeZoneGenerateResult == null)
            {
                DeleteTimeZone(newTimeZone);
                return;
            }

            // The intellect side is updated before the device job is queued; a null result stops
            // the call with an intellect-side failure event.
            var intellectUpdateTimeZoneResult = _intellectAssociationStorage.UpdateTimeZone(timeZoneGenerateResult.Association);

            if (intellectUpdateTimeZoneResult == null)
            {
                SendCoreEvent("UPDATE_TIME_ZONE_FAIL", Resources.IntellectUnsynchronizationData, "UpdateTimeZone");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((connection, log) =>
            {
                var logSchedule = String.Format("[{0}] {1}",
                    timeZoneGenerateResult.Association.IntellectId,
                    timeZoneGenerateResult.Data.Name);

                var error = retryIfTimeout(() =>
                {
                    var error_ = connection.SetAccessSchedule(new BS2NetList<BS2NetSchedule> { timeZoneGenerateResult.Data });
                    log(String.Format("SetAccessSchedule:{0}:{1}:{2}", error_, BS2NetErrorHelper.GetString(error_), logSchedule));
                    return error_;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("UPDATE_TIME_ZONE_FAIL", BS2NetErrorHelper.GetString(error), "UpdateTimeZone");
                    onUnsynchronized();
                    return;
                }

                // The device storage is updated only after SetAccessSchedule succeeded.
                var deviceUpdateTimeZoneResult = _deviceAssociationStorage.UpdateTimeZone(timeZoneGenerateResult.Association);
                log(String.Format("UpdateTimeZone:{0}", deviceUpdateTimeZoneResult != null));

                if (deviceUpdateTimeZoneResult == null)
                {
                    SendCoreEvent("UPDATE_TIME_ZONE_FAIL", Resources.DeviceUnsynchronizationData, "UpdateTimeZone");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("UPDATE_TIME_ZONE_SUCCESS", intellectFindTimeZoneResult.Name, "UpdateTimeZone");
            }, "UpdateTimeZone");
        }

        /// <summary>
        /// Adds an access level and then enrolls the users who become eligible through it. The
        /// intellect storage receives both the level and those users before the device job is
        /// queued, and operators are refreshed afterwards if any of the users is one.
        /// </summary>
        public void AddAccessLevel(Level accessLevel)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var accessLevelGenerateResult = AMGeneratorData.GenerateAccessLevel(
                accessLevel,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            // A null result ends the call silently, with no storage change.
            if (accessLevelGenerateResult == null)
            {
                return;
            }

            var resultOne = _intellectAssociationStorage.AddAccessLevel(accessLevelGenerateResult.Association);

            if (!resultOne)
            {
                SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", Resources.IntellectUnsynchronizationData, "AddAccessLevel");
                onUnsynchronized();
                return;
            }

            List<AMGenerateResult<string, string, BS2NetUserFaceExBlob>> usersForAdd;

            // Generated after the level was stored on the intellect side, so the generator can
            // take the new level into account when choosing which users to add.
            AMGeneratorData.GenerateUsersForAdd(
                getDoorIntellectObjectList(),
                UserFilter,
                Support,
                SupportEx,
                _intellectAssociationStorage,
                out usersForAdd);

            // Stops at the first person the intellect storage refuses; people added before that
            // stay stored, and the host is flagged.
            var resultTwo = true;
            foreach (var user in usersForAdd)
            {
                resultTwo = _intellectAssociationStorage.AddPerson(user.Association);
                if (!resultTwo) break;
            }

            if (!resultTwo)
            {
                SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", Resources.IntellectUnsynchronizationData, "AddAccessLevel");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                var logLevel = String.Format("[{0}] {1}",
                    accessLevelGenerateResult.Association.IntellectId,
                    accessLevelGenerateResult.Data.Item1.Name);

                // The level is written first and the group second, each with retries on Timeout;
                // the group is attempted only after the level succeeded.
                var error1 = retryIfTimeout(() =>
                {
                    var errorI = c.SetAccessLevel(new BS2NetList<BS2NetAccessLevel> { accessLevelGenerateResult.Data.Item1 });
                    log(String.Format("SetAccessLevel:{0}:{1}:{2}", errorI, BS2NetErrorHelper.GetString(errorI), logLevel));
                    return errorI;
                });

                if (error1 != BS2NetError.Success)
                {
                    SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error1), "AddAccessLevel");
                    onUnsynchronized();
                    return;
                }

                var error2 = retryIfTimeout(() =>
                {
                    var errorII = c.SetAccessGroup(new BS2NetList<BS2NetAccessGroup> { accessLevelGenerateResult.Data.Item2 });
                    log(String.Format("SetAccessGroup:{0}:{1}:{2}", errorII, BS2NetErrorHelper.GetString(errorII), logLevel));
                    return errorII;
                });

                if (error2 != BS2NetError.Success)
                {
                    SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error2), "AddAccessLevel");
                    onUnsynchronized();
                    return;
                }

                // The level association enters the device storage only after both the level and
                // the group were accepted by the device.
                var deviceAccessLevelResult = _deviceAssociationStorage.AddAccessLevel(accessLevelGenerateResult.Association);
                log(String.Format("AddAccessLevel:{0}:{1}", deviceAccessLevelResult, logLevel));

                if (!deviceAccessLevelResult)
                {
                    SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", Resources.DeviceUnsynchronizationData, "AddAccessLevel");
                    onUnsynchronized();
                    return;
                }

                //Запись пользователей, входящих в уровень доступа
                foreach (var user in usersForAdd)
                {
                    // Each user is enrolled alone with retries, so an error is tied to one user.
                    var logUser = "[" + user.Association.IntellectId + "] " + user.Data.UserName;
                    var operateList_ = new BS2NetList<BS2NetUserFaceExBlob> { user.Data };

                    var error3 = retryIfTimeout(() =>
                    {
                        var errorIII = c.EnrolUserFaceEx(operateList_);
                        log(String.Format("EnrolUserEx:{0}:{1}:{2}", errorIII, BS2NetErrorHelper.GetString(errorIII), logUser));
                        return errorIII;
                    });

                    switch (error3)
                    {
                        // A duplicated card is reported and flagged, but the loop continues; that
                        // user is not added to the device storage.
                        case BS2NetError.ErrorDuplicatedCard:
                            SendCoreEvent("ADD_USER_FAIL", BS2NetErrorHelper.GetString(error3) + " " + logUser, "AddAccessLevel");
                            onUnsynchronized();
                            break;

                        case BS2NetError.Success:
                            // When the device accepted the user but the device storage refuses the
                            // person, the remaining users are abandoned.
                            if (!_deviceAssociationStorage.AddPerson(user.Association))
                            {
                                log("AddPerson:Error:" + logUser);
                                SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", Resources.DeviceUnsynchronizationData, "AddAccessLevel");
                                onUnsynchronized();
                                return;
                            }
                            break;

                        default:
                            SendCoreEvent("ADD_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error3) + " " + logUser, "AddAccessLevel");
                            onUnsynchronized();
                            return;
                    }
                }

                SendCoreEvent("ADD_ACCESS_LEVEL_SUCCESS", accessLevelGenerateResult.Association.Name, "AddAccessLevel");
            }, "AddAccessLevel");

            // Counts added users whose record in SprParser has an operator level. updateOperators
            // is queued only after the level job has been queued.
            var operatorCount = usersForAdd.Count(x =>
            {
                User user;

                return
                    SprParser.Get().IntellectUsers.TryGetValue(x.Association.IntellectId, out user) &&
                    AMGeneratorData.GetOperatorLevel(user) != BS2NetOperatorLevel.None;
            });

            if (operatorCount > 0)
            {
                updateOperators();
            }
        }

        /// <summary>
        /// Removes an access level together with the users who lose eligibility through it. Both
        /// leave the intellect storage before a job removes them from the device and then from the
        /// device storage.
        /// </summary>
        public void DeleteAccessLevel(Level accessLevel)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            Association<int, uint> intellectRemoveAccessLevelResult = _intellectAssociationStorage.RemoveAccessLevel(accessLevel.Number);

            // Null means the level was not stored on the intellect side; the call ends silently.
            if (intellectRemoveAccessLevelResult == null)
            {
                return;
            }

            List<AMGenerateResult<string, string, BS2NetUserBlobEx>> usersForDelete;

            // Users are chosen after the level was removed from the intellect storage, so the
            // generator sees the level as gone.
            AMGeneratorData.GenerateUsersForDelete(
                getDoorIntellectObjectList(),
                UserFilter,
                Support,
                _intellectAssociationStorage,
                out usersForDelete);

            var resultTwo = true;
            // Stops at the first person the intellect storage cannot remove, and flags the host
            // before any device job is queued.
            foreach (var user in usersForDelete)
            {
                var intellectRemovePersonResult = _intellectAssociationStorage.RemovePerson(user.Association.IntellectId);

                if (intellectRemovePersonResult == null)
                {
                    resultTwo = false;
                    break;
                }
            }

            if (!resultTwo)
            {
                SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", Resources.IntellectUnsynchronizationData, "DeleteAccessLevel");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                var logLevel = String.Format("[{0}]",
                    intellectRemoveAccessLevelResult.IntellectId);

                //Выполнение операции кума
                var error1 = retryIfTimeout(() =>
                {
                    // The level and its group share the same DeviceId; the level is removed first,
                    // then the group.
                    var errorI = c.RemoveAccessLevel(new BS2NetList<uint> { intellectRemoveAccessLevelResult.DeviceId });
                    log(String.Format("RemoveAccessLevel:{0}:{1}:{2}", errorI, BS2NetErrorHelper.GetString(errorI), logLevel));
                    return errorI;
                });

                if (error1 != BS2NetError.Success)
                {
                    SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error1), "DeleteAccessLevel");
                    onUnsynchronized();
                    return;
                }

                var error2 = retryIfTimeout(() =>
                {
                    var errorII = c.RemoveAccessGroup(new BS2NetList<uint> { intellectRemoveAccessLevelResult.DeviceId });
                    log(String.Format("RemoveAccessGroup:{0}:{1}:{2}", errorII, BS2NetErrorHelper.GetString(errorII), logLevel));
                    return errorII;
                });

                if (error2 != BS2NetError.Success)
                {
                    SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error2), "DeleteAccessLevel");
                    onUnsynchronized();
                    return;
                }

                //Обновление кэша
                var resultOne = _deviceAssociationStorage.RemoveAccessLevel(intellectRemoveAccessLevelResult.IntellectId);
                // The device-side level entry goes only after both device removals succeeded, and
                // its Name is the one sent in the success event.
                log(String.Format("RemoveAccessLevel:{0}:{1}", resultOne != null, logLevel));

                if (resultOne == null)
                {
                    SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", Resources.DeviceUnsynchronizationData, "DeleteAccessLevel");
                    onUnsynchronized();
                    return;
                }

                //Выполнение операции кума
                if (usersForDelete.Count > 0)
                {
                    // All affected users are removed in a single device call, and only when there
                    // is at least one.
                    var error3 = retryIfTimeout(() =>
                    {
                        var errorIII = c.RemoveUser(new BS2NetList<String>(usersForDelete.Select(x => x.Association.DeviceId)));
                        log(String.Format("RemoveUser:{0}:{1}:usersForDelete.Count={2}", errorIII, BS2NetErrorHelper.GetString(errorIII),
                            usersForDelete.Count));
                        return errorIII;
                    });

                    if (error3 != BS2NetError.Success)
                    {
                        SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error3), "DeleteAccessLevel");
                        onUnsynchronized();
                        return;
                    }

                    //Обновление кэша
                    var deviceRemovePersonsResult = true;
                    // Stops at the first person missing from the device storage and reports a
                    // device-side failure.
                    foreach (var user in usersForDelete)
                    {
                        var deviceRemovePersonResult = _deviceAssociationStorage.RemovePerson(user.Association.IntellectId);

                        if (deviceRemovePersonResult == null)
                        {
                            deviceRemovePersonsResult = false;
                            break;
                        }
                    }

                    log(String.Format("_deviceAssociationStorage.RemovePerson() = {0}", deviceRemovePersonsResult));

                    if (!deviceRemovePersonsResult)
                    {
                        SendCoreEvent("DELETE_ACCESS_LEVEL_FAIL", Resources.DeviceUnsynchronizationData, "DeleteAccessLevel");
                        onUnsynchronized();
                        return;
                    }
                }

                SendCoreEvent("DELETE_ACCESS_LEVEL_SUCCESS", resultOne.Name, "DeleteAccessLevel");
            }, "DeleteAccessLevel");

            // Operators are refreshed after the job has been queued, whenever any removed user
            // held an operator level.
            var operatorCount = usersForDelete.Count(x =>
            {
                User user;

                return
                    SprParser.Get().IntellectUsers.TryGetValue(x.Association.IntellectId, out user) &&
                    AMGeneratorData.GetOperatorLevel(user) != BS2NetOperatorLevel.None;
            });

            if (operatorCount > 0)
            {
                updateOperators();
            }
        }

        /// <summary>
        /// Same pattern as UpdateTimeZone: no stored level leads to AddAccessLevel, and a null
        /// generator result leads to DeleteAccessLevel. Otherwise the level and group are
        /// overwritten under their existing DeviceId, and no user is added or removed here.
        /// </summary>
        public void UpdateAccessLevel(Level oldAccessLevel, Level newAccessLevel)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var intellectFindAccessLevelResult = _intellectAssociationStorage.FindAccessLevelByIntellectId(newAccessLevel.Number);

            if (intellectFindAccessLevelResult == null)
            {
                AddAccessLevel(newAccessLevel);
                return;
            }

            var accessLevelGenerateResult = AMGeneratorData.GenerateAccessLevel(
                intellectFindAccessLevelResult.DeviceId,
                newAccessLevel,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            // The generator found nothing to write for the new definition, so the level is removed
            // instead.
            if (accessLevelGenerateResult == null)
            {
                DeleteAccessLevel(newAccessLevel);
                return;
            }

            var intellectUpdateAccessLevelResult = _intellectAssociationStorage.UpdateAccessLevel(accessLevelGenerateResult.Association);

            if (intellectUpdateAccessLevelResult == null)
            {
                SendCoreEvent("UPDATE_ACCESS_LEVEL_FAIL", Resources.IntellectUnsynchronizationData, "UpdateAccessLevel");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                //Запись уровня доступа на устройство
                var error1 = retryIfTimeout(() =>
                {
                    var errorI = c.SetAccessLevel(new BS2NetList<BS2NetAccessLevel> { accessLevelGenerateResult.Data.Item1 });
                    log(String.Format("connection.SetAccessLevel() Error={0} {1}", errorI, BS2NetErrorHelper.GetString(errorI)));
                    return errorI;
                });

                if (error1 != BS2NetError.Success)
                {
                    SendCoreEvent("UPDATE_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error1), "UpdateAccessLevel");
                    onUnsynchronized();
                    return;
                }

                var error2 = retryIfTimeout(() =>
                {
                    var errorII = c.SetAccessGroup(new BS2NetList<BS2NetAccessGroup> { accessLevelGenerateResult.Data.Item2 });
                    log(String.Format("connection.SetAccessGroup() Error={0} {1}", errorII, BS2NetErrorHelper.GetString(errorII)));
                    return errorII;
                });

                if (error2 != BS2NetError.Success)
                {
                    SendCoreEvent("UPDATE_ACCESS_LEVEL_FAIL", BS2NetErrorHelper.GetString(error2), "UpdateAccessLevel");
                    onUnsynchronized();
                    return;
                }

                // The device storage is updated only after both the level and the group were
                // accepted.
                var deviceUpdateAccessLevelResult = _deviceAssociationStorage.UpdateAccessLevel(accessLevelGenerateResult.Association);
                log(String.Format("_deviceAssociationStorage.UpdateAccessLevel() = {0}", deviceUpdateAccessLevelResult));

                if (deviceUpdateAccessLevelResult == null)
                {
                    SendCoreEvent("UPDATE_ACCESS_LEVEL_FAIL", Resources.DeviceUnsynchronizationData, "UpdateAccessLevel");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("UPDATE_ACCESS_LEVEL_SUCCESS", intellectFindAccessLevelResult.Name, "UpdateAccessLevel");
            }, "UpdateAccessLevel");
        }

        /// <summary>
        /// Adds one user in two stages: generate and store on the intellect side, then in a queued
        /// job process the photo, enroll the user and store them on the device side. A user that
        /// the filters exclude yields null and nothing happens.
        /// </summary>
        public void AddUser(User user)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var userGenerateResult = AMGeneratorData.GenerateUser(
                user,
                UserFilter,
                Support,
                SupportEx,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            if (userGenerateResult == null)
            {
                return;
            }

            // If the intellect-side add fails, the call stops before any device work.
            var resultOne = _intellectAssociationStorage.AddPerson(userGenerateResult.Association);

            if (!resultOne)
            {
                SendCoreEvent("ADD_USER_FAIL", Resources.IntellectUnsynchronizationData, "AddUser");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                var logUser = "[" + userGenerateResult.Association.IntellectId + "] " + userGenerateResult.Data.UserName;

                // A photo problem does not stop enrollment; the code is logged and, on failure,
                // the face count in the blob has already been cleared.
                var photoCode = processPersonPhoto(log, c, userGenerateResult);
                log(string.Format("processPersonPhoto:{0}:{1}:{2}", photoCode, BS2NetErrorHelper.GetString(photoCode), logUser));

                // Every enrollment error is treated as a failure here, a duplicated card included.
                var error = retryIfTimeout(() =>
                {
                    var errorI = c.EnrolUserFaceEx(
                        new BS2NetList<BS2NetUserFaceExBlob> { userGenerateResult.Data });
                    log(String.Format("EnrolUserFaceEx:{0}:{1}:{2}", errorI, BS2NetErrorHelper.GetString(errorI), logUser));
                    return errorI;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("ADD_USER_FAIL", BS2NetErrorHelper.GetString(error) + " " + logUser, "AddUser");
                    onUnsynchronized();
                    return;
                }

                var resultTwo = _deviceAssociationStorage.AddPerson(userGenerateResult.Association);

                if (!resultTwo)
                {
                    log("AddPerson:Error:" + logUser);
                    SendCoreEvent("ADD_USER_FAIL", Resources.DeviceUnsynchronizationData, "AddUser");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("ADD_USER_SUCCESS", userGenerateResult.Association.Name, "AddUser");
            }, "AddUser");

            // Operators are refreshed only for a user who holds an operator level; the refresh is
            // queued after the add job.
            if (AMGeneratorData.GetOperatorLevel(user) != BS2NetOperatorLevel.None)
            {
                updateOperators();
            }
        }

        /// <summary>
        /// Removes one user, found by user.Id, from the intellect storage and then, in a queued
        /// job, from the device and the device storage.
        /// </summary>
        public void DeleteUser(User user)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var intellectRemovePersonResult = _intellectAssociationStorage.RemovePerson(user.Id);

            // Null means the user was never stored on the intellect side, so the call ends
            // silently.
            if (intellectRemovePersonResult == null)
            {
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                var error = retryIfTimeout(() =>
                {
                    var errorI = c.RemoveUser(new BS2NetList<String> { intellectRemovePersonResult.DeviceId });
                    log(String.Format("connection.RemoveUser() Error={0} {1}", errorI, BS2NetErrorHelper.GetString(errorI)));
                    return errorI;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("DELETE_USER_FAIL", BS2NetErrorHelper.GetString(error), "DeleteUser");
                    onUnsynchronized();
                    return;
                }

                // The IntellectId returned by the intellect-side removal is used to remove the
                // same person from the device storage.
                var deviceRemovePersonResult = _deviceAssociationStorage.RemovePerson(intellectRemovePersonResult.IntellectId);
                log(String.Format("_deviceAssociationStorage.RemovePerson() = {0}", deviceRemovePersonResult));

                if (deviceRemovePersonResult == null)
                {
                    SendCoreEvent("DELETE_USER_FAIL", Resources.DeviceUnsynchronizationData, "DeleteUser");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("DELETE_USER_SUCCESS", intellectRemovePersonResult.Name, "DeleteUser");
            }, "DeleteUser");

            if (AMGeneratorData.GetOperatorLevel(user) != BS2NetOperatorLevel.None)
            {
                updateOperators();
            }
        }

        /// <summary>
        /// Replaces the blob's single unenrolled face with one built on the device from the
        /// person's photo file: the photo is read, normalized, and a template is extracted from it.
        /// A blob without such a face is left unchanged, and Success is returned.
        /// </summary>
        private BS2NetError processPersonPhoto(Action<string> log, BS2NetConnection connection, AMGenerateResult<string, string, BS2NetUserFaceExBlob> user)
        {
            var logUser = "[" + user.Association.IntellectId + "] " + user.Data.UserName;

            var blob = user.Data;

            // Works only when the blob holds exactly one face, that face has the FACE_FLAG_NONE
            // flag and it carries raw image data; otherwise nothing is done and Success is
            // returned.
            var face = blob.FaceExObjs.FirstOrDefault(f => f.Flag == (byte)FaceFlag.FACE_FLAG_NONE);

            if (face?.RawImageData == null || blob.FaceExObjs.Count != 1)
            {
                log("PhotoCheck:No face data:" + logUser);
                return BS2NetError.Success;
            }

            BS2NetValueArray<byte> rawImage;

            try
            {
                // The photo file is decoded and encoded again as JPEG, so the device always
                // receives JPEG bytes whatever the file's own format.
                var photoPath = AMConverter.GetPersonPhotoPath(blob.User.UserId);

                using (var file = File.OpenRead(photoPath))
                using (var image = Image.FromStream(file))
                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Jpeg);
                    stream.Position = 0;

                    // The checked cast throws OverflowException for a stream longer than
                    // int.MaxValue; the catch below handles it like any read error.
                    rawImage = new BS2NetValueArray<byte>(checked((int)stream.Length));

                    for (var i = 0; i < stream.Length; i++)
                    {
                        rawImage[i] = (byte)stream.ReadByte();
                    }

                    log(string.Format("PhotoRead:OK:{0}:stream.Length={1}", logUser, stream.Length));
                }
            }
            catch (Exception ex)
            {
                // Any read error clears the face count and still returns Success, so the caller
                // enrolls the user without a face and a PHOTO_PROCESSING_ERROR event explains why.
                blob.User.NumFaces = 0;

                log("PhotoRead:Error:" + logUser + ":" + ex.GetType().Name + ":" +  ex.Message);
                SendCoreEvent("PHOTO_PROCESSING_ERROR", string.Format(Resources.ErrorUserPhotoReadFmt, blob?.User.UserId, ex.Message), "processPersonPhoto");

                return BS2NetError.Success;
            }

            BS2NetValueArray<byte> normalizedImageData;
            // The device first normalizes the JPEG; a failure clears the face count and the error
            // is returned to the caller.
            var error1 = connection.GetNormalizedImageFaceEx(rawImage, out normalizedImageData);
            log(string.Format("GetNormalizedImageFaceEx:{0}:{1}:{2}", error1, BS2NetErrorHelper.GetString(error1), logUser));

            if (error1 != BS2NetError.Success)
            {
                SendCoreEvent("PHOTO_PROCESSING_ERROR", string.Format(Resources.ErrorPhotoNormalizeFmt, blob?.User.UserId, error1), "processPersonPhoto");
                blob.User.NumFaces = 0;
                return error1;
            }

            BS2NetTemplateEx templateEx;
            // A single template is extracted from the normalized image; a failure also clears the
            // face count.
            var error2 = connection.ExtractTemplateFaceEx(normalizedImageData, 1, out templateEx);
            log(string.Format("ExtractTemplateFaceEx:{0}:{1}:{2}", error2, BS2NetErrorHelper.GetString(error2), logUser));

            if (error2 != BS2NetError.Success)
            {
                SendCoreEvent("PHOTO_PROCESSING_ERROR",
                    string.Format(Resources.ErrorTemplateExtractFmt, blob?.User.UserId, error2),
                    "processPersonPhoto");
                blob.User.NumFaces = 0;
                return error2;
            }

            // The face is changed in place inside the blob's FaceExObjs, so the caller's following
            // EnrolUserFaceEx call sends the enrolled face.
            face.Flag = (byte)FaceFlag.FACE_FLAG_ENROLLED;
            face.NumOfTemplate = 1;

            // ImageLen is set to the normalized size, then the bytes are copied one by one into
            // the face's existing ImageData.
            face.ImageLen = (uint)normalizedImageData.Count;

            for (int i = 0; i < normalizedImageData.Count; ++i)
            {
                face.ImageData[i] = normalizedImageData[i];
            }

            face.TemplateEx[0].IsIR = templateEx.IsIR;
            face.TemplateEx[0].Reserved = templateEx.Reserved;
            face.TemplateEx[0].Data = templateEx.Data;

            // Only reached when extraction succeeded, so this returns Success.
            return error2;
        }

        /// <summary>
        /// Chooses an action from the stored data: no stored person leads to AddUser; a null
        /// generator result deletes the old user. A changed generated id deletes the old user and
        /// adds the new one. Otherwise the user is enrolled again in place, in the same two stages.
        /// </summary>
        public void UpdateUser(User oldUser, User newUser)
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var intellectFindPersonResult = _intellectAssociationStorage.FindPersonByIntellectId(newUser.Id);

            if (intellectFindPersonResult == null)
            {
                AddUser(newUser);
                return;
            }

            var userGenerateResult = AMGeneratorData.GenerateUser(
                newUser,
                UserFilter,
                Support,
                SupportEx,
                getDoorIntellectObjectList(),
                _intellectAssociationStorage);

            if (userGenerateResult == null)
            {
                DeleteUser(oldUser);
                return;
            }

            // The generated device id depends on the user data, so when it changes the old device
            // record must go and a new one is created.
            if (AMGeneratorId.User(oldUser) != AMGeneratorId.User(newUser))
            {
                DeleteUser(oldUser);
                AddUser(newUser);
                return;
            }

            // The intellect side is updated before the device job; a null result stops the call
            // with an intellect-side failure event.
            var intellectUpdatePersonResult = _intellectAssociationStorage.UpdatePerson(userGenerateResult.Association);

            if (intellectUpdatePersonResult == null)
            {
                SendCoreEvent("UPDATE_USER_FAIL", Resources.IntellectUnsynchronizationData, "UpdateUser");
                onUnsynchronized();
                return;
            }

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                log(string.Format("updating user id {0} name {1} phrase {2} job {3}",
                    userGenerateResult.Association.IntellectId,
                    userGenerateResult.Data.UserName, userGenerateResult.Data.Phrase, userGenerateResult.Data.Job));

                var logUser = "[" + userGenerateResult.Association.IntellectId + "] " + userGenerateResult.Data.UserName;

                // As in AddUser, the photo result is only logged and does not stop the update.
                var photoCode = processPersonPhoto(log, c, userGenerateResult);
                log(String.Format("processPersonPhoto:{0}:{1}:{2}", photoCode, BS2NetErrorHelper.GetString(photoCode), logUser));

                var error = retryIfTimeout(() =>
                {
                    var errorI = c.EnrolUserFaceEx(
                        new BS2NetList<BS2NetUserFaceExBlob> { userGenerateResult.Data },
                        true);
                    log(String.Format("EnrolUserFaceEx:{0}:{1}:{2}", errorI, BS2NetErrorHelper.GetString(errorI), logUser));
                    return errorI;
                });

                if (error != BS2NetError.Success)
                {
                    SendCoreEvent("UPDATE_USER_FAIL", BS2NetErrorHelper.GetString(error), "UpdateUser");
                    onUnsynchronized();
                    return;
                }

                var deviceUpdatePersonResult = _deviceAssociationStorage.UpdatePerson(userGenerateResult.Association);

                if (deviceUpdatePersonResult == null)
                {
                    log("UpdatePerson:Error:" + logUser);
                    SendCoreEvent("UPDATE_USER_FAIL", Resources.DeviceUnsynchronizationData, "UpdateUser");
                    onUnsynchronized();
                    return;
                }

                SendCoreEvent("UPDATE_USER_SUCCESS", userGenerateResult.Association.Name, "UpdateUser");
            }, "UpdateUser");

            // Operators are refreshed only when the operator level changed between the old and new
            // user.
            if (AMGeneratorData.GetOperatorLevel(oldUser) != AMGeneratorData.GetOperatorLevel(newUser))
            {
                updateOperators();
            }
        }

        /// <summary>
        /// Calls func again only while it returns Timeout, up to tryCount calls in all. With the
        /// default of 3, three Timeouts in a row return Timeout and any other result returns at
        /// once. With tryCount 0 or 1 the do-while still makes exactly one call.
        /// </summary>
        private BS2NetError retryIfTimeout(Func<BS2NetError> func, int tryCount = 3)
        {
            BS2NetError error;

            do
            {
                error = func();

                if (error != BS2NetError.Timeout)
                {
                    break;
                }
            }
            while (--tryCount > 0);

            return error;
        }

        /// <summary>
        /// Writes the operator list generated from the intellect storage to the device. It tries
        /// the dedicated operator-level calls first and falls back to rewriting the operators
        /// inside the auth configuration.
        /// </summary>
        private void updateOperators()
        {
            if (!_isConnected)
            {
                onUnsynchronized();
                return;
            }

            //Первый этап (анализ данных и обновление intellect storage)
            var operatorLevelList = AMGeneratorData.GenerateOperatorList(_intellectAssociationStorage);

            //Второй этап (обновление кума)
            AsyncConnection.Add((c, log) =>
            {
                // If removing all operator levels fails, the code does not give up: it edits the
                // operator array inside the auth configuration instead.
                var error = c.RemoveAllAuthOperatorLevelEx();
                log(String.Format("connection.RemoveAllAuthOperatorLevelEx() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                if (error != BS2NetError.Success)
                {
                    BS2NetAuthConfig config;
                    error = c.GetAuthConfig(out config);
                    log(String.Format("connection.GetAuthConfig() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                    if (error != BS2NetError.Success)
                    {
                        SendCoreEvent("UPDATE_OPERATORS_FAIL", BS2NetErrorHelper.GetString(error), "updateOperators");
                        onUnsynchronized();
                        return;
                    }

                    // Copies as many operators as fit in both arrays. For example, 10 slots in
                    // config.Operators and 12 generated operators write the first 10 and set
                    // NumOperators to 10.
                    config.NumOperators = 0;
                    while (config.NumOperators < config.Operators.Count && config.NumOperators < operatorLevelList.Count)
                    {
                        config.Operators[config.NumOperators].UserID = operatorLevelList[config.NumOperators].UserID;
                        config.Operators[config.NumOperators].Level = operatorLevelList[config.NumOperators].Level;
                        config.NumOperators++;
                    }

                    // The SetAuthConfig result decides the outcome event below.
                    error = c.SetAuthConfig(config);
                    log(String.Format("connection.SetAuthConfig() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));
                }
                else if (operatorLevelList.Count > 0)
                {
                    // After a successful removal, an empty operator list needs no further call,
                    // and error stays Success.
                    error = c.SetAuthOperatorLevelEx(operatorLevelList);
                    log(String.Format("connection.SetAuthOperatorLevelEx() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));
                }

                // Success leaves the unsynchronized flag as earlier operations set it; only a full
                // user write clears it.
                if (error == BS2NetError.Success)
                {
                    SendCoreEvent("UPDATE_OPERATORS_SUCCESS", "", "updateOperators");
                }
                else
                {
                    SendCoreEvent("UPDATE_OPERATORS_FAIL", BS2NetErrorHelper.GetString(error), "updateOperators");
                    onUnsynchronized();
                }
            }, "updateOperators");
        }

        /// <summary>
        /// Sets the device clock from the host clock, converted to UTC, in a job queued with
        /// AddPrime; the outcome comes back as SET_TIME_SUCCESS or SET_TIME_FAIL.
        /// </summary>
        public void SetTime()
        {
            if (!_isConnected)
            {
                SendCoreEvent("SET_TIME_FAIL", Resources.ErrorNoConnection, "SetTime");
                return;
            }

            AsyncConnection.AddPrime((connection, log) =>
            {
                var error = connection.SetDeviceTime(DateTime.Now.ToUniversalTime());
                log(string.Format("connection.SetDeviceTime() Error={0} {1}", error, BS2NetErrorHelper.GetString(error)));

                if (error == BS2NetError.Success)
                {
                    SendCoreEvent("SET_TIME_SUCCESS", "", "SetTime");
                }
                else
                {
                    SendCoreEvent("SET_TIME_FAIL", BS2NetErrorHelper.GetString(error), "SetTime");
                }
            }, "SetTime");
        }

        /// <summary>
        /// Looks up the person in the device storage, so it only finds users whose enrollment on
        /// the device succeeded; otherwise it returns whatever the storage returns for an unknown
        /// id.
        /// </summary>
        public Association<string, string> GetUserAssociation(string deviceId)
        {
            return _deviceAssociationStorage.FindPersonByDeviceId(deviceId);
        }

        /// <summary>
        /// Collects every door object below this host, at any depth; the time zone, access level
        /// and user generators receive this list.
        /// </summary>
        private List<DoorIntellectObject> getDoorIntellectObjectList()
        {
            return FindAllChildren<DoorIntellectObject>(true);
        }

        /// <summary>
        /// Called only at the end of a full WriteAllUsers in which no user was refused.
        /// </summary>
        private void onSynchronized()
        {
            ITVRegInfo.SetValue(_unsynchronizedKey, "0", false, String.Empty);
            calcAndUpdateState();
        }

        /// <summary>
        /// Called on any failure, and also by commands that arrive while disconnected, so that
        /// later work knows the device may differ from the host data.
        /// </summary>
        private void onUnsynchronized()
        {
            ITVRegInfo.SetValue(_unsynchronizedKey, "1", false, String.Empty);
            calcAndUpdateState();
        }

        /// <summary>
        /// The state follows from the connection and the stored flag. When connected, the flag is
        /// read with a default of "1", so a host with no stored flag reports
        /// CONNECTED_UNSYNCHRONIZED until a full write succeeds. When disconnected, the state is
        /// DISCONNECTED whatever the flag says.
        /// </summary>
        private void calcAndUpdateState()
        {
            var state = new ObjectState();

            if (_isConnected)
            {
                var unsynchronized = ITVRegInfo.GetValue(_unsynchronizedKey, "1");
                state.Add((unsynchronized == "0") ? "CONNECTED" : "CONNECTED_UNSYNCHRONIZED");
            }
            else
            {
                state.Add("DISCONNECTED");
            }

            if (_state.Equals(state))
            {
                return;
            }

            _state = state;

            SendSetState(_state);
        }

        /// <summary>
        /// The flag is set before the event and the state update, so calcAndUpdateState already
        /// sees the host as connected.
        /// </summary>
        protected override void onAsyncConnectionConnected(object sender, ConnectedEventArgs e)
        {
            _isConnected = true;

            String bandWidth = String.Empty;

            // Only the 10 and 100 MB/s base bands get text; a missing value or any other band
            // sends an empty description.
            if (e.Bandwidth.HasValue)
            {
                switch (e.Bandwidth)
                {
                    case BaseBand.BASE_BAND_10MB: bandWidth = "10MB/s"; break;
                    case BaseBand.BASE_BAND_100MB: bandWidth = "100MB/s"; break;
                }
            }

            SendCoreEvent("CONNECTED", bandWidth, "onAsyncConnectionConnected");
            calcAndUpdateState();
        }

        /// <summary>
        /// The event carries the error text only when the disconnect reason is not Success; the
        /// flag is cleared before the state is recomputed.
        /// </summary>
        protected override void onAsyncConnectionDisconnected(object sender, DisconnectedEventArgs e)
        {
            SendCoreEvent(
                "DISCONNECTED",
                (e.Error != BS2NetError.Success) ? BS2NetErrorHelper.GetString(e.Error) : String.Empty,
                "onAsyncConnectionDisconnected");
            _isConnected = false;
            calcAndUpdateState();
        }

        /// <summary>
        /// Device, door, user and user-with-key events go to processEvents. The |= operator keeps a
        /// handled mark that was already set, so this handler can mark an event handled but never
        /// unmark it.
        /// </summary>
        protected override void onAsyncConnectionReceive(object sender, ReceiveEventArgs e)
        {
            switch (e.EventObject)
            {
                case EventObject.Device:
                case EventObject.Door:
                case EventObject.User:
                case EventObject.UserAndTnaKey:
                    e.IsHandled |= processEvents(e.Event, e.EventObject);
                    break;
            }
        }

        /// <summary>
        /// Turns an event that no handler claimed into a BS_UNHANDLED_EVENT message.
        /// fillEventParams supplies the base parameters, and a readable summary is added to param0.
        /// </summary>
        private void asyncConnectionReceiveUnhandled(object sender, ReceiveEventArgs e)
        {
            var params_ = new Dictionary<string, object>();

            // A code pair without a known action falls back to the numeric main code and sub code
            // in the summary.
            var action = EventHelper.GetAction(e.Event.Info.MainCode, e.Event.Info.SubCode);
            var paramBuilder = new ParamStringBuilder(", ");
            fillEventParams(e.Event, e.EventObject, ref params_);
            paramBuilder.Append("Event: " + (action?.Item1 ?? e.Event.Info.MainCode.ToString()));
            paramBuilder.Append("SubEvent: " + (action?.Item2 ?? e.Event.Info.SubCode.ToString()));
            paramBuilder.Append(string.Format("EventObject: {0}", e.EventObject));
            paramBuilder.Append(string.Format("DeviceId: {0}", e.Event.Info.DeviceID));

            switch (e.EventObject)
            {
                case EventObject.Door:
                    paramBuilder.Append(string.Format("DoorId: {0}", e.Event.DoorID));
                    break;

                case EventObject.IODevice:
                    paramBuilder.Append(string.Format("IODeviceId: {0}", e.Event.IoDevice.IODeviceId));
                    break;

                case EventObject.User:
                case EventObject.UserAndTnaKey:
                    // The user is looked up only when the main code is not Authentication and the
                    // sub code is not the unregistered-card failure. When either holds, the event
                    // data is shown as a card number instead.
                    if (e.Event.Info.MainCode != BS2NetEventMainCode.Authentication && e.Event.Info.SubCode != BS2NetEventSubCode.Authentication_failed_for_not_registered_card)
                    {
                        var person = GetUserAssociation(e.Event.UserID);
                        if (person != null)
                            paramBuilder.Append("User: " + person.Name);
                        else
                            paramBuilder.Append("UserID: " + e.Event.UserID);
                    }
                    else
                    {
                        paramBuilder.Append("Card: " + StringUtils.CardNumberToString(e.Event.Data));
                    }
                    break;
            }

            object oldValue;
            // Appends the summary to any param0 that fillEventParams already set, separated by a
            // comma; for example "A" becomes "A,Event: ...". Without an existing param0 the
            // summary alone is stored.
            params_["param0"] = params_.TryGetValue("param0", out oldValue) ? $"{oldValue},{paramBuilder}" : paramBuilder.ToString();
            SendMessage("BS_UNHANDLED_EVENT", params_);
        }

        /// <summary>
        /// Receives storage errors from both association storages, logs them with the stack trace
        /// tagged by CoreType and CoreId, and forwards the message as an INNER_MODULE_ERROR event.
        /// </summary>
        private void onInnerModuleError(object sender, Exception exception)
        {
            var senderName = sender?.GetType().Name ?? "null";
            Logging.Error("[{0}:{1}] {2} ERROR: {3}\r\n{4}", CoreType, CoreId, senderName, exception.Message,
                exception.StackTrace);
            SendCoreEvent("INNER_MODULE_ERROR", exception.Message, "onInnerModuleError");
        }
    }
}
