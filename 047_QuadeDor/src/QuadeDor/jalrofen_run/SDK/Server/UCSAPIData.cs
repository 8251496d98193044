/*
 * Owns the UCSAPI TerminalServer as a single instance, along with a concurrent map from terminal
 * id to the IntellectDevice registered for it. Outgoing commands are a command name followed by
 * fields. Structured payloads are serialized to JSON with settings that include non-public
 * instance members, and each send's code is wrapped in a JalrofenError. Incoming events arrive
 * through the server's Received event and are dispatched by their first field to the registered
 * device, cast to IntellectTerminal or IntellectACU for the events only one kind handles.
 * SendAuthType only stores an auth type, which later verify results carry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using QuadeDor.jalrofen_run.IntellectObjects;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.SDK.Events;

namespace QuadeDor.jalrofen_run.SDK.Server
{
    /// <summary>Result of an SDK call: code 0 is success, any other code has its text.</summary>
    class JalrofenError
    {
        internal readonly int Code;
        internal JalrofenError(int code) { Code = code; }
        /// <summary>
        /// Success means exactly JalrofenErrorCode.SUCCESS; every other code is a failure.
        /// </summary>
        internal bool IsSuccess => Code == JalrofenErrorCode.SUCCESS;
        internal string Message => JalrofenErrorCode.GetMessage(Code);
        public override string ToString() => Message;
    }

    /// <summary>
    /// The driver's side of the UCSAPI terminal server: starts and stops it, sends commands to terminals and
    /// hands each terminal's events to the device object registered under its id.
    /// </summary>
    class UCSAPIData
    {
        private static readonly UCSAPIData _instance = new UCSAPIData();
        internal static UCSAPIData Get() => _instance;

        /// <summary>
        /// Public and non-public instance members are serialized, so internal fields such as those
        /// of ACUConfiguration reach the JSON, and ACU options are read back with the same
        /// settings; CS0618 is silenced because DefaultMembersSearchFlags is marked obsolete in
        /// Newtonsoft.Json.
        /// </summary>
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver
            {
#pragma warning disable CS0618
                DefaultMembersSearchFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic
#pragma warning restore CS0618
            }
        };

        /// <summary>What WRITE_CFG_DEV sends to an ACU: its own options and its children's by number.</summary>
        internal class ACUConfiguration
        {
            internal ACU_SYSTEM_OPTION SystemOption;
            internal ACU_NET_SETTINGS NetworkSettings;
            internal Dictionary<int, ACU_READER_OPTION> Readers;
            internal Dictionary<int, ACU_DOOR_OPTION> Doors;
            internal Dictionary<int, ACU_INPUT_OPTION> Inputs;
            internal Dictionary<int, ACU_PROGRAM_OPTION> PGMs;
            internal Dictionary<int, ACU_ZONE_CONFIG> Zones;
            internal Dictionary<int, ACU_PARTITION_INFO> Partitions;
        }

        private readonly UCSAPI.TerminalServer _server = new UCSAPI.TerminalServer();
        /// <summary>
        /// Written by AddDevice and RemoveDevice and read by onReceived as events arrive, so a
        /// concurrent map is used.
        /// </summary>
        private readonly ConcurrentDictionary<int, IntellectDevice> _devices = new ConcurrentDictionary<int, IntellectDevice>();
        private JalrofenAuthType _authType;

        /// <summary>
        /// The handler is attached once for the life of the single instance.
        /// </summary>
        private UCSAPIData() { _server.Received += onReceived; }

        internal JalrofenError ServerStart(ushort port) => new JalrofenError(_server.Start(port));
        internal void ServerStop() => _server.Stop();

        internal void AddDevice(IntellectDevice device)
        {
            // Replaces any device already registered under the same id.
            _devices[device.Id] = device;
            string version;
            // onReceived drops events, LINK included, while no device is registered, so an already
            // linked terminal is reported here with the server's cached version.
            if (_server.Terminals.TryGetValue(device.Id, out version)) device.ProcessDeviceLinkOk(version);
        }

        internal void RemoveDevice(IntellectDevice device)
        {
            // ToList copies the matching entries before removal, so the map isn't changed while it
            // is being enumerated; every id whose value is this device is removed.
            foreach (var d in _devices.Where(d => d.Value == device).ToList()) _devices.TryRemove(d.Key, out _);
        }

        /// <summary>Linked terminals no device object is registered for; the value tells an ACU panel (MCP models).</summary>
        internal Dictionary<int, bool> GetUnassignedDeviceIDs() =>
            _server.Terminals.Where(t => !_devices.ContainsKey(t.Key))
                .ToDictionary(t => t.Key, t => t.Value.StartsWith("MCP", StringComparison.OrdinalIgnoreCase));

        internal bool TryGetCachedVersion(IntellectDevice device, out string version) => _server.Terminals.TryGetValue(device.Id, out version);

        /// <summary>
        /// The fields go to the server as given, and its return code becomes the JalrofenError.
        /// </summary>
        private JalrofenError send(int id, params object[] fields) => new JalrofenError(_server.Send(id, fields));
        private static string json(object o) => JsonConvert.SerializeObject(o, Json);

        internal JalrofenError RequestLogEvents(int id) => send(id, "GET_LOGS");
        internal JalrofenError DoRequestTerminalOption(int id) => send(id, "GET_OPTION");
        /// <summary>
        /// The command name is put in front of the option's own fields from ToFields.
        /// </summary>
        internal JalrofenError DoWriteTerminalOption(int id, JalrofenTerminalOption option) => send(id, new object[] { "SET_OPTION" }.Concat(option.ToFields()).ToArray());
        internal JalrofenError DoRequestACUOptions(int id) => send(id, "GET_ACU_OPTION");
        internal JalrofenError DoWriteACUOption(int id, ACUConfiguration cfg) => send(id, "SET_ACU_OPTION", json(cfg));
        internal JalrofenError SetDoorStatusToTerminal(int id, JalrofenDoorStatus status) => send(id, "DOOR", (int)status);
        internal JalrofenError TerminalLockUnlock(int id, bool lockTerminal) => send(id, "LOCK", lockTerminal ? 1 : 0);
        internal JalrofenError SetACUDoorPartitionStatus(int id, byte number, byte status) => send(id, "ACU_CTRL", number, status);
        internal JalrofenError AddTerminalUser(int id, JalrofenUser user, JalrofenTemplateType type) => send(id, "ADD_USER", (int)type, json(user));
        internal JalrofenError DeleteTerminalUser(int id, int userId) => send(id, "DEL_USER", userId);
        internal JalrofenError GetUserFromTerminal(int id, int userId) => send(id, "GET_USER", userId);
        /// <summary>
        /// Field one is 1 to start and 0 to stop; field two is the template walk-through type when
        /// the device registers walk-through faces, else 0.
        /// </summary>
        internal JalrofenError FaceRegistration(int id, Utils.DeviceInfo info, bool start) =>
            send(id, "FACE_REG", start ? 1 : 0, info.IsRegistWalkThroughFace ? (int)WalkThroughType.Template : 0);

        /// <summary>
        /// report is called exactly once, with either the success text or the error message.
        /// </summary>
        internal JalrofenError DeleteTerminalAllUsers(int id, Action<string> report)
        {
            var err = send(id, "DEL_ALL");
            report(err.IsSuccess ? "All users deleted" : err.Message);
            return err;
        }

        internal JalrofenError WriteAccessTimesData(int id, HashSet<JalrofenTimeZone> zones, List<JalrofenAccessTime> times, Action<string> report)
        {
            // Time zones go as objects of Code and interval strings in one JSON field, the access
            // times in a second; only a failure is reported.
            var err = send(id, "TIMES", json(zones.Select(z => new { z.Code, Intervals = z.Intervals.Select(i => i.ToString()) })), json(times));
            if (!err.IsSuccess) report(err.Message);
            return err;
        }

        internal JalrofenError WriteAccessGroupsData(int id, List<JalrofenAccessGroup> groups, Action<string> report)
        {
            var err = send(id, "GROUPS", json(groups));
            if (!err.IsSuccess) report(err.Message);
            return err;
        }

        internal void WriteAllAccessData(int id, JalrofenTemplateType type, List<JalrofenUser> users, HashSet<JalrofenTimeZone> zones,
            List<JalrofenAccessTime> times, List<JalrofenAccessGroup> groups, Action<string> report)
        {
            // Order is clear users, then times, then groups; the first failure stops the rest, its
            // message already reported, and no users are written.
            if (!DeleteTerminalAllUsers(id, report).IsSuccess || !WriteAccessTimesData(id, zones, times, report).IsSuccess
                || !WriteAccessGroupsData(id, groups, report).IsSuccess)
                return;
            // Each user is sent even after a failure, and only successes are counted, e.g. "Users
            // written: 8/10".
            report($"Users written: {users.Count(u => AddTerminalUser(id, u, type).IsSuccess)}/{users.Count}");
        }

        /// <summary>Kept for the next verify result sent.</summary>
        internal JalrofenError SendAuthType(JalrofenAuthType authType)
        {
            // Nothing reaches the terminal here, so success is always returned; the stored value
            // is read by SendVerifyResultToTerminal.
            _authType = authType;
            return new JalrofenError(JalrofenErrorCode.SUCCESS);
        }

        /// <summary>
        /// Fields are user id, 1 or 0 for authorized, error code, one character per door (e.g.
        /// true,false,true gives "101") and the time as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private static object[] resultFields(JalrofenVerifyResult r) => new object[] { r.UserId, r.IsAuthorized ? 1 : 0, (int)r.Error,
            string.Concat(r.AvaliableDoors.Select(d => d ? '1' : '0')), r.AuthorizedTime.ToString("yyyy-MM-dd HH:mm:ss") };

        /// <summary>
        /// Before any SendAuthType call _authType is null, and so is this field.
        /// </summary>
        internal JalrofenError SendVerifyResultToTerminal(int id, JalrofenVerifyResult result) =>
            send(id, new object[] { "VERIFY_RESULT", _authType?.Description }.Concat(resultFields(result)).ToArray());
        internal JalrofenError SendAuthTypeAndInfoToTerminal(int id, JalrofenAuthType authType, JalrofenVerifyResult result) =>
            send(id, new object[] { "AUTH_INFO", authType.Description }.Concat(resultFields(result)).ToArray());
        internal JalrofenError SendAuthResultRescissionToDevice(int id) => send(id, "AUTH_RESCIND");
        internal JalrofenError SendAuthTypeAndInfoRescissionToDevice(int id) => send(id, "AUTH_INFO_RESCIND");
        internal JalrofenError SendAPBResultToTerminal(int id, int userId, bool ok) => send(id, "APB", userId, ok ? 1 : 0);

        /// <summary>
        /// Two hex digits make one byte and an odd trailing character is dropped, e.g. "0AF" gives
        /// {0x0A}; "" gives an empty array and a non-hex pair throws FormatException.
        /// </summary>
        private static byte[] bytes(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        /// <summary>One terminal event, by its first field, to the device registered under the terminal id.</summary>
        private void onReceived(int id, string[] f)
        {
            IntellectDevice device;
            // Events from terminals with no registered device are dropped.
            if (!_devices.TryGetValue(id, out device)) return;
            // Null-conditional calls below skip terminal-only or ACU-only events when the device
            // is of the other kind.
            var terminal = device as IntellectTerminal;
            var acu = device as IntellectACU;
            // A missing field throws IndexOutOfRangeException and non-numeric text throws
            // FormatException, both caught below.
            Func<int, int> n = i => int.Parse(f[i]);
            try
            {
                // An unknown first field matches no case and is ignored.
                switch (f[0])
                {
                    case "LINK": device.ProcessDeviceLinkOk(f[1]); break;
                    case "LOST": device.ProcessDeviceLinkLost(); break;
                    case "LOG":
                        // Field layout: 1 user id, 2 auth type, 3 auth mode, 4 "1" when
                        // authorized, 5 RFID, 6 date-time text, 7 device id.
                        device.ProcessRealtimeAccessLog(new JalrofenAccessLogEvent
                        {
                            UserId = n(1), AuthType = (AuthenticationTypes)n(2), AuthMode = (AuthenticationModes)n(3),
                            IsAuthorized = f[4] == "1", RFID = f[5], DateTime = f[6], DeviceId = n(7)
                        });
                        break;
                    case "STATUS": terminal?.ProcessTerminalStatus(new JalrofenTerminalStatusEventArgs { CoverStatus = n(1), TerminalStatus = n(2), DoorStatus = n(3) }); break;
                    case "OPTION":
                        JalrofenTerminalOption option;
                        // Option fields that fail to parse are ignored without a report.
                        if (JalrofenTerminalOption.TryParse(f.Skip(1).ToArray(), out option)) terminal?.ProcessTerminalOption(option);
                        break;
                    case "ACU_OPTION": acu?.ProcessACUOption(JsonConvert.DeserializeObject<UCSAPI_ACU_OPTION>(f[1], Json)); break;
                    // Each of the four fields is hex text turned into bytes.
                    case "ACU_STATUS": acu?.ProcessACUStatus(new JalrofenAcuStatus { Partition = bytes(f[1]), Zone = bytes(f[2]), Lock = bytes(f[3]), Reader = bytes(f[4]) }); break;
                    case "ALARM": acu?.ProcessACUAlarmEvent(n(1), n(2), n(3), n(4)); break;
                    // Only "1" counts as locked; any other text means unlocked.
                    case "LOCKED": terminal?.ProcessTerminalLockUnlock(f[1] == "1"); break;
                    case "CFG_WRITTEN": device.ProcessDeviceConfigurationWritten(); break;
                    case "DOOR_CHANGED": device.ProcessDeviceDoorOpen(); break;
                    case "USER": device.ProcessTerminalGetUser(new JalrofenUser { UserId = n(1), AccessGroup = f[2] }); break;
                    case "USER_COUNT": device.ProcessUserInfoList(n(1), n(2)); break;
                    // Field 3 is Base64 face data; bad Base64 throws FormatException.
                    case "FACE": terminal?.ProcessFaceRegistration(n(1), n(2), Convert.FromBase64String(f[3])); break;
                    case "FACE_WT": terminal?.ProcessFaceRegWalkThrough(Convert.FromBase64String(f[1])); break;
                    case "PHOTO": terminal?.ProcessPhotoRegistration(f[1]); break;
                    case "VERIFY_CARD": device.VerifyCard(n(1), n(2), n(3), f[4]); break;
                    case "VERIFY_PASS": device.VerifyPassword(n(1), n(2), n(3), f[4]); break;
                    case "VERIFY_FP11": device.VerifyFinger1to1(n(1), n(2), n(3), n(4), bytes(f[5])); break;
                    case "VERIFY_FP1N": device.VerifyFinger1toN(n(1), n(2), n(3), n(4), bytes(f[5])); break;
                    case "VERIFY_FACE1N": device.VerifyFace1toN(n(1), n(2), n(3), bytes(f[4])); break;
                    case "VERIFY_FACE11": device.VerifyFace1to1(n(1), n(2), n(3), bytes(f[4])); break;
                    case "VERIFY_APB": device.VerifyAntipassback(n(1)); break;
                    case "AUTH_TYPE_ID": device.CheckAuthTypeWithUserId(n(1)); break;
                    case "AUTH_TYPE_UID": device.CheckAuthTypeWithUserUniqueId(f[1]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is JsonException)
            {
                // The whole event is traced joined by '|'; exceptions of other types are not
                // caught here.
                System.Diagnostics.Trace.WriteLine($"jalrofen: bad event from {id}: {string.Join("|", f)}");
            }
        }
    }
}
