/*
 * Builds terminal-side records from the directory held by the SprParser instance. It turns persons
 * into users, time zones into access times plus deduplicated daily time zones, and levels into
 * access groups. A user's options come from the device's own entry, then the server's, then the
 * defaults passed in. Access-group slots name access-time codes taken from directory time-zone
 * numbers, so groups and times built from the same directory line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.jalrofen_run.IntellectObjects;
using QuadeDor.jalrofen_run.SDK.Data;
using SharpUtils;

namespace QuadeDor.jalrofen_run.SprHelper
{
    /// <summary>Turns the directory (persons, levels, time zones) into what a terminal stores.</summary>
    static class SprConverter
    {
        /// <summary>Null when the person is missing, has no numeric id or no level on this device.</summary>
        internal static JalrofenUser ConvertToJalrofenUser(User user, IntellectDevice device, Guid deviceGuid, Guid serverGuid, ref PersonOptions defOptions)
        {
            int id;
            string code;
            if (user == null || !int.TryParse(user.Id, out id) || !device.TryGetUserLevelCode(user, out code))
                return null;
            PersonOptions options;
            // Looks up the device guid first, then the server guid, then falls back to defOptions.
            if (!user.Options.TryGetValue(deviceGuid, out options) && !user.Options.TryGetValue(serverGuid, out options))
                options = defOptions;
            // UniqueID is the last 20 of the 32 hex digits in the "N" guid form; names are cut to
            // 16 characters, a null PIN becomes empty, and a person is blacklisted if blocked in
            // the directory or by options.
            var u = new JalrofenUser
            {
                UserId = id, AccessGroup = code, UniqueID = user.UserGUID.ToString("N").Substring(12, 20),
                UserName = user.Name.Length > 16 ? user.Name.Substring(0, 16) : user.Name, Password = user.PinCode ?? string.Empty,
                AuthType = JalrofenAuthType.Create(options.AuthMode), IsIdentify = options.Identify, IsIdentifyFace = options.IdentifyFace, IsAdmin = options.IsAdmin,
                IsVisitor = options.SkipFlag, SecurityLevel = options.SecurityLevel, IsCheckSimilarFinger = true, IsBlackList = user.IsBlocked || options.Blacklist,
            };
            // Type 1 when either bound is set; a missing start becomes 2001-01-01, a missing end
            // 2039-01-01, and only dates are kept.
            u.AccessDate.Type = user.Begin.HasValue || user.Expired.HasValue ? 1 : 0;
            u.AccessDate.Start = user.Begin?.Date ?? new DateTime(2001, 1, 1);
            u.AccessDate.End = user.Expired?.Date ?? new DateTime(2039, 1, 1);
            // Codes are uppercased and zero-padded on the left to at least 5 characters, e.g.
            // "a1b" gives "00A1B"; longer codes stay as they are.
            u.Cards.AddRange(user.Cards.Select(c => new JalrofenCard { RFID = c.Code.ToUpperInvariant().PadLeft(5, '0') }));
            string text;
            // Missing or null fingerprint text becomes an empty string.
            u.FIR = user.ExtendedParams.TryGetValue("jalrofen_fingerprints", out text) ? text ?? "" : "";
            // Walk-through devices read the "pro" face param; blank text leaves FaceData unset,
            // and invalid Base64 throws FormatException.
            if (user.ExtendedParams.TryGetValue(device.DevInfo?.IsRegistWalkThroughFace == true ? "jalrofen_faces_pro" : "jalrofen_faces", out text) && !string.IsNullOrWhiteSpace(text))
                u.FaceData = Convert.FromBase64String(text);
            return u;
        }

        internal static List<JalrofenUser> GenerateUsersForDevice(IntellectDevice device, Guid deviceGuid, Guid serverGuid, ref PersonOptions defOptions)
        {
            var result = new List<JalrofenUser>();
            foreach (var user in SprParser.Get().IntellectUsers.Values)
            {
                var u = ConvertToJalrofenUser(user, device, deviceGuid, serverGuid, ref defOptions);
                if (u != null) result.Add(u);
            }
            return result;
        }

        /// <summary>One access time per directory time zone (code = its number); a time zone per weekday bit of its intervals.</summary>
        internal static List<JalrofenAccessTime> GenerateAllAccessTimes(out HashSet<JalrofenTimeZone> timeZones)
        {
            // Maps a zone to the first equal zone stored, so an equal daily schedule reuses that
            // zone's code.
            var zones = new Dictionary<JalrofenTimeZone, JalrofenTimeZone>();
            var times = new List<JalrofenAccessTime>();
            // Numbers 1 to 9999 fit the four-digit codes, e.g. 7 gives "0007".
            foreach (var tz in SprParser.Get().IntellectTimeZones.Values.Where(t => t.Number >= 1 && t.Number <= 9999))
            {
                var time = new JalrofenAccessTime(tz.Number.ToString("D4"));
                // Slot day takes the intervals whose Day mask has bit day set, e.g. Day 0b101
                // lands in slots 0 and 2.
                for (int day = 0; day < 8; day++)
                {
                    // A new zone's code is count+1, e.g. "0003" after two distinct zones; it is
                    // kept only when no equal zone exists, so codes stay consecutive.
                    var zone = new JalrofenTimeZone((zones.Count + 1).ToString("D4"), new HashSet<JalrofenTimeInterval>(tz.Intervals
                        .Where(i => (i.Day >> day & 1) != 0)
                        .Select(i => new JalrofenTimeInterval(i.BeginTime.Hour, i.BeginTime.Minute, i.EndTime.Hour, i.EndTime.Minute))));
                    // Overlaps are checked before the lookup, so the comparison sees the checked
                    // intervals.
                    zone.CheckOverlaps();
                    JalrofenTimeZone known;
                    if (!zones.TryGetValue(zone, out known)) zones[zone] = known = zone;
                    time.TimeZones[day] = known.Code;
                }
                times.Add(time);
            }
            timeZones = new HashSet<JalrofenTimeZone>(zones.Keys);
            return times;
        }

        /// <summary>
        /// A terminal is a single door, numbered 1.
        /// </summary>
        internal static List<JalrofenAccessGroup> GenerateAllAccessGroup(IntellectTerminal terminal) =>
            generate(new Dictionary<int, IntellectBaseRef> { { 1, new IntellectBaseRef(terminal.CoreType, terminal.CoreId) } });

        /// <summary>
        /// Doors are keyed by number; two doors with one number throw ArgumentException and a null
        /// Number throws InvalidOperationException.
        /// </summary>
        internal static List<JalrofenAccessGroup> GenerateAllAccessGroup(List<IntellectACUDoor> doors) =>
            generate(doors.ToDictionary(d => d.Number.Value, d => new IntellectBaseRef(d.CoreType, d.CoreId)));

        private sealed class IntellectBaseRef
        {
            internal readonly string Type, Id;
            internal IntellectBaseRef(string type, string id) { Type = type; Id = id; }
        }

        /// <summary>One group per level (code = its number): per door the time zone of the level's access point there.</summary>
        private static List<JalrofenAccessGroup> generate(Dictionary<int, IntellectBaseRef> doors)
        {
            return SprParser.Get().IntellectLevels.Values.Where(l => l.Number >= 1 && l.Number <= 9999).Select(level =>
            {
                var group = new JalrofenAccessGroup(level.Number.ToString("D4"), null);
                // Slot i stands for door i+1; no door, no access point there or NEVER give Never's
                // code, ALWAYS gives Always's code, and others give the four-digit time-zone
                // number used as access-time code.
                for (int i = 0; i < group.AccessTimes.Length; i++)
                {
                    IntellectBaseRef door;
                    // A level's access point matches a door by core type and id.
                    var ap = doors.TryGetValue(i + 1, out door) ? level.AccessPoints.FirstOrDefault(a => a.Type == door.Type && a.Id == door.Id) : null;
                    group.AccessTimes[i] = ap == null || ap.TimeZone == SprParser.NEVER ? JalrofenAccessTime.Never.Code
                        : ap.TimeZone == SprParser.ALWAYS ? JalrofenAccessTime.Always.Code : ap.TimeZone.ToString("D4");
                }
                return group;
            }).ToList();
        }
    }
}
