/*
 * Data shapes exchanged with the terminal: schedules, access groups, access dates, cards, log
 * events, ACU status and terminal options. Schedules and groups serialize with Newtonsoft, and a
 * group can give its JSON together with an MD5 of its door times. Terminal options convert to and
 * from a fixed 16-field list, and can also be read from a Msg of named parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using ITV.Misc;
using Newtonsoft.Json;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    /// <summary>A time schedule on the terminal: one time zone code per weekday (Sunday first) and one for holidays.</summary>
    class JalrofenAccessTime
    {
        /// <summary>
        /// These are single shared instances, so any change to their TimeZones is seen by every
        /// user of Always or Never.
        /// </summary>
        internal static readonly JalrofenAccessTime Always = new JalrofenAccessTime("****");
        internal static readonly JalrofenAccessTime Never = new JalrofenAccessTime("----");
        /// <summary>
        /// [JsonProperty] makes Newtonsoft read and write these internal members, which it skips by
        /// default.
        /// </summary>
        [JsonProperty] internal string Code { get; set; }
        /// <summary>
        /// Eight slots: seven weekdays with Sunday at index 0, then holidays at index 7.
        /// </summary>
        [JsonProperty] internal string[] TimeZones { get; set; } = new string[8];
        internal JalrofenAccessTime(string code) { Code = code; }
    }

    /// <summary>An access group: an access time code per door (4 doors).</summary>
    class JalrofenAccessGroup
    {
        internal static readonly JalrofenAccessGroup Always = new JalrofenAccessGroup("****", null);
        internal static readonly JalrofenAccessGroup Never = new JalrofenAccessGroup("----", null);
        [JsonProperty] internal string Code { get; set; }
        [JsonProperty] internal string[] AccessTimes { get; private set; }

        /// <summary>
        /// Newtonsoft builds groups through this constructor, matching JSON names to code and
        /// accessTimes.
        /// </summary>
        [JsonConstructor]
        internal JalrofenAccessGroup(string code, string[] accessTimes)
        {
            Code = code;
            // A null list becomes four empty slots, one per door.
            AccessTimes = accessTimes ?? new string[4];
        }

        /// <summary>MD5 of the JSON form of the door times (the code is not part of the content).</summary>
        internal string ComputeHashAndData(out string data)
        {
            // data includes Code, but the hash covers only AccessTimes, so two groups with
            // different codes and the same door times hash alike. For Never, the hashed text is
            // [null,null,null,null].
            data = JsonConvert.SerializeObject(this);
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(AccessTimes))).Select(b => b.ToString("x2")));
        }
    }

    class JalrofenAccessDate
    {
        [JsonProperty] internal int Type { get; set; }
        [JsonProperty] internal DateTime Start { get; set; }
        [JsonProperty] internal DateTime End { get; set; }
    }

    class JalrofenCard
    {
        [JsonProperty] internal string RFID { get; set; }
        /// <summary>
        /// Prints as its RFID.
        /// </summary>
        public override string ToString() => RFID;
    }

    class JalrofenAccessLogEvent
    {
        internal int UserId;
        internal AuthenticationTypes AuthType;
        internal AuthenticationModes AuthMode;
        internal bool IsAuthorized;
        internal string RFID;
        internal string DateTime;
        internal int DeviceId;
    }

    struct JalrofenTemplateInfo
    {
        internal int UserID;
    }

    class JalrofenAcuStatus
    {
        internal byte[] Partition, Zone, Lock, Reader;
    }

    /// <summary>Terminal options, in the order the terminal reports and takes them.</summary>
    class JalrofenTerminalOption
    {
        internal int SecurityLevel1To1, SecurityLevel1ToN, InputIDLength, Antipassback, Sound, Authentication, Application,
            InputIDType, AccessLevel, ServerPort, AutoEnterKey, DynamicIP;
        internal string TerminalIP, TerminalSubnet, TerminalGateway, ServerIP;

        /// <summary>
        /// Produces 16 strings: the nine numeric settings, the four addresses, then port,
        /// auto-enter key and dynamic IP, which is the layout TryParse reads back.
        /// </summary>
        internal string[] ToFields() => new[] { SecurityLevel1To1, SecurityLevel1ToN, InputIDLength, Antipassback, Sound, Authentication,
            Application, InputIDType, AccessLevel }.Select(v => v.ToString())
            .Concat(new[] { TerminalIP, TerminalSubnet, TerminalGateway, ServerIP, ServerPort.ToString(), AutoEnterKey.ToString(), DynamicIP.ToString() }).ToArray();

        internal static bool TryParse(string[] f, out JalrofenTerminalOption option)
        {
            option = null;
            int[] n = new int[12];
            IPAddress ip;
            // Numeric fields 0–8 and 13 onward fill n in order, so f[13] becomes n[9], the server
            // port. Fields 9–12 must parse as IP addresses. Fewer than 16 fields, or any failed
            // parse, returns false with option null.
            if (f.Length < 16 || !f.Take(9).Concat(f.Skip(13)).Select((s, i) => int.TryParse(s, out n[i])).All(ok => ok)
                || !f.Skip(9).Take(4).All(s => IPAddress.TryParse(s, out ip)))
                return false;
            option = new JalrofenTerminalOption
            {
                SecurityLevel1To1 = n[0], SecurityLevel1ToN = n[1], InputIDLength = n[2], Antipassback = n[3], Sound = n[4],
                Authentication = n[5], Application = n[6], InputIDType = n[7], AccessLevel = n[8],
                TerminalIP = f[9], TerminalSubnet = f[10], TerminalGateway = f[11], ServerIP = f[12],
                ServerPort = n[9], AutoEnterKey = n[10], DynamicIP = n[11],
            };
            return true;
        }

        internal static bool TryParse(Msg prms, out JalrofenTerminalOption option)
        {
            // The parameter names are listed in the same 16-field order the array parser expects.
            return TryParse(new[] { "sec_1to1", "sec_1ton", "id_length", "apb", "sound", "auth_mode", "app_mode", "id_type", "acs_mode",
                "tm_ip", "tm_net", "tm_gate", "srv_ip", "srv_port", "akey", "dyn_ip" }.Select(prms.GetParam).ToArray(), out option);
        }
    }
}
