/*
 * Builds access levels from a separator-split string or a named-field message; each level is a
 * number plus reader entries carrying a time zone and arm, disarm and not-download flags. Both
 * parsers drop reader entries whose type is not in readerTypes; a null readerTypes keeps every
 * type. CheckAccessState decides whether a reader may be used under a level. It settles time zones
 * -2 and -1 directly and looks up any other number in SprParser.Get().IntellectTimeZones, checking
 * it with Timezone.IsActive at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;


namespace SharpUtils
{
    internal sealed class Level
    {
        /// <summary>
        /// One reader within a level; TimeZone holds -2 for never, -1 for always, or a time zone
        /// number to look up.
        /// </summary>
        internal sealed class AccessPoint
        {
            internal readonly string Id;
            internal readonly string Type;
            internal readonly int TimeZone;
            internal readonly bool Arm;
            internal readonly bool Disarm;
            internal readonly bool NotDownload;

            internal AccessPoint(string type, string id, int timeZone, bool arm, bool disarm, bool dnd)
            {
                Id = id;
                Type = type;
                TimeZone = timeZone;
                Arm = arm;
                Disarm = disarm;
                NotDownload = dnd;
            }
        }
        private static readonly int DEFAULT_PARAMS_COUNT = 1;

        internal readonly int Number;
        internal readonly IReadOnlyList<AccessPoint> AccessPoints;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        private Level(int id, List<AccessPoint> settings, Dictionary<string, string> exParams)
        {
            Number = id;
            AccessPoints = settings;
            ExtendedParams = exParams;
        }

        /// <summary>
        /// Maps the string-form time zone field: empty gives false so the reader is dropped, "-"
        /// gives -2, "*" gives -1, and anything else must parse as an integer, e.g. "3" gives 3
        /// while "x" gives false.
        /// </summary>
        private static bool tryGetTimeZone(string timeZoneStr, out int timeZone)
        {
            if (string.IsNullOrEmpty(timeZoneStr))
            {
                timeZone = -1;
                return false;
            }
            if (timeZoneStr == "-")
            {
                timeZone = -2;
                return true;
            }
            if (timeZoneStr == "*")
            {
                timeZone = -1;
                return true;
            }
            return int.TryParse(timeZoneStr, out timeZone);
        }
        internal static bool TryParse(string levelString, IReadOnlyList<string> readerTypes, out Level destination)
        {
            destination = null;

            // первый параметр - номер уровня, потом <тип_считывателя;id_считывателя;id_временной_зоны;arm;disarm;not_download>
            var levelParams = levelString.Split(SeparatorConfig.SEPARATOR2).ToList();

            int levelNumber;
            if (levelParams.Count < DEFAULT_PARAMS_COUNT || !int.TryParse(levelParams[0], out levelNumber))
                return false;

            var levelExParams = new Dictionary<string, string>();

            var levelExtededParams = SprParser.Get().ExtLevelParams;

            // Extended entry Key k is read from field 1+k. Afterwards, as many fields as there are
            // entries are removed right after the level number, so the reader groups start at
            // index 1.
            if (levelExtededParams.Count() > 0)
            {
                if (levelParams.Count < levelExtededParams.Count() + DEFAULT_PARAMS_COUNT)
                    return false;

                foreach (var param in levelExtededParams)
                {
                    // Add throws if two extended entries share the same name.
                    levelExParams.Add(param.Value, levelParams[DEFAULT_PARAMS_COUNT + param.Key]);
                }

                levelParams.RemoveRange(1, levelExtededParams.Count());
            }

            var accessPoints = new List<AccessPoint>();

            // Each access point takes six fields: type, id, timezone, arm, disarm, not-download. A
            // trailing partial group makes the level string invalid.
            if ((levelParams.Count - 1) % 6 != 0)
                return false;
            // Example: the number plus 12 remaining fields gives groups at indexes 1 and 7; within
            // a group, the id is at i+1, the time zone at i+2 and the flags at i+3 to i+5.
            for (int i = 1; i < levelParams.Count; i += 6)
            {
                int timeZone;
                // A group with an unusable time zone or an unlisted reader type is skipped without
                // failing the level, so a Level can end up with no access points.
                if (tryGetTimeZone(levelParams[i + 2], out timeZone) &&
                    (readerTypes == null || readerTypes.Contains(levelParams[i])))
                {
                    // Each of the three flags is true only for the exact text "1".
                    accessPoints.Add(new AccessPoint(levelParams[i], levelParams[i + 1], timeZone,
                        levelParams[i + 3] == "1", levelParams[i + 4] == "1", levelParams[i + 5] == "1"));
                }
            }
            destination = new Level(levelNumber, accessPoints, levelExParams);
            return true;
        }
        /// <summary>
        /// Message form: reader entries are indexed parameters READER.*.i, counted by
        /// READER.reader_id.count. Unlike the string form, an empty time zone gives -2 instead of
        /// dropping the reader, and arm and disarm are true for "*" rather than "1".
        /// </summary>
        internal static bool TryParse(Msg sprMessage, IReadOnlyList<string> readerTypes, out Level destination)
        {
            int levelNumber;
            if (!int.TryParse(sprMessage.GetParam("level"), out levelNumber))
            {
                destination = null;
                return false;
            }

            var accessPoints = new List<AccessPoint>();
            var readerIdCount = sprMessage.GetParamAsInt32("READER.reader_id.count");
            for (var i = 0; i < readerIdCount; i++)
            {
                var readerType = sprMessage.GetParam(string.Format("READER.reader_type.{0}", i));
                // Entries with a blank reader type are skipped before the readerTypes filter is
                // applied.
                if (string.IsNullOrWhiteSpace(readerType))
                {
                    continue;
                }

                if (readerTypes == null || readerTypes.Contains(readerType))
                {
                    var timeZone = -2;
                    if ((sprMessage.GetParam(string.Format("READER.time_zone.{0}", i)) == "") ||
                        (sprMessage.GetParam(string.Format("READER.time_zone.{0}", i)) == "-"))
                        timeZone = -2;
                    else if (sprMessage.GetParam(string.Format("READER.time_zone.{0}", i)) == "*")
                        timeZone = -1;
                    else
                        timeZone = sprMessage.GetParamAsInt32(string.Format("READER.time_zone.{0}", i));

                    accessPoints.Add(new AccessPoint(readerType,
                        sprMessage.GetParam(string.Format("READER.reader_id.{0}", i)),
                        timeZone,
                        sprMessage.GetParam(string.Format("READER.arm.{0}", i)) == "*",
                        sprMessage.GetParam(string.Format("READER.disarm.{0}", i)) == "*",
                        sprMessage.GetParam(string.Format("READER.not_download_cards.{0}", i)) == "1"));
                }
            }

            // Extended values are read by name; ToDictionary throws if two entries share a name.
            destination = new Level(levelNumber,
                                    accessPoints,
                                    SprParser.Get().ExtLevelParams.ToDictionary<KeyValuePair<int, string>, string, string>(k => k.Value,
                                                                                                                           v => sprMessage.GetParam(v.Value)));
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order: an inactive level info wins over everything else. Next
        /// comes the first access point matching both id and type, then the special time zones,
        /// then the configured time zone. An unknown or currently inactive zone gives
        /// WrongTimezone.
        /// </summary>
        internal AccessState CheckAccessState(string accessPointId, string accessPointType, User.LevelInfo info)
        {
            if (!info.IsActive)
                return AccessState.NotActive;

            var ap = AccessPoints.FirstOrDefault(ap1 => ap1.Id == accessPointId && ap1.Type == accessPointType);
            if (ap == null)
                return AccessState.WrongAccessPoint;

            switch (ap.TimeZone)
            {
                case -2: // never
                    return AccessState.NeverLevel;
                case -1: // always
                    return AccessState.AccessAllowed;
            }

            Timezone tz;
            if (SprParser.Get().IntellectTimeZones.TryGetValue(ap.TimeZone, out tz) && tz.IsActive)
                return AccessState.AccessAllowed;

            return AccessState.WrongTimezone;
        }
    }
}
