/*
 * Parses access levels from either a delimited text record or a message and checks whether a given
 * reader grants access now. A level is a number plus a list of reader access points, each with a
 * time zone and arm, disarm and no-download flags. Both parsers take an optional list of reader
 * types and silently drop readers of any other type. Time zones are stored as -2 (NeverLevel), -1
 * (always allowed) or a zone number that CheckAccessState looks up in
 * SprParser.Get().IntellectTimeZones.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace SharpUtils
{
    sealed class Level
    {
        static readonly int DEFAULT_PARAMS_COUNT = 1;
        internal readonly int Number;
        internal readonly IReadOnlyList<AccessPoint> AccessPoints;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        /// <summary>
        /// Id and Type together identify a reader in CheckAccessState; TimeZone holds -2, -1 or a
        /// zone number.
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

        private Level(int id, List<AccessPoint> settings, Dictionary<string, string> exParams)
        {
            Number = id;
            AccessPoints = settings;
            ExtendedParams = exParams;
        }

        /// <summary>
        /// Maps "-" to -2 and "*" to -1. Any other text must be an integer zone number. An empty or
        /// null string returns false, which makes TryParse drop that reader group.
        /// </summary>
        static bool tryGetTimeZone(string timeZoneStr, out int timeZone)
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

        /// <summary>
        /// The layout is the level number, one field per ExtLevelParams entry, then groups of six:
        /// reader type, reader id, time zone, arm, disarm and no-download, where "1" means true.
        /// For example, fields 3, X, r1, *, 1, 0, 0 with no extra fields give level 3 with reader
        /// r1 of type X, time zone -1 and only Arm set.
        /// </summary>
        internal static bool TryParse(string levelString, IReadOnlyList<string> readerTypes, out Level destination)
        {
            destination = null;
            var lParams = levelString.Split(SeparatorConfig.SEPARATOR2).ToList();
            int id;
            if (lParams.Count < DEFAULT_PARAMS_COUNT)
                return false;
            if (!int.TryParse(lParams[0], out id))
                return false;

            var exParams = new Dictionary<string, string>();
            var exParamsCount = SprParser.Get().ExtLevelParams.Count();
            if (exParamsCount > 0)
            {
                if (lParams.Count < exParamsCount + DEFAULT_PARAMS_COUNT)
                    return false;
                foreach (var edKvp in SprParser.Get().ExtLevelParams)
                    exParams.Add(edKvp.Value, lParams[DEFAULT_PARAMS_COUNT + edKvp.Key]);
                // Removing the extra fields that follow the number makes the reader groups start
                // at index 1 for the loop below.
                lParams.RemoveRange(1, exParamsCount);
            }

            var settings = new List<AccessPoint>();
            // A trailing group of fewer than six fields makes the parse fail.
            for (var i = 1; i < lParams.Count; i += 6)
            {
                if (i + 5 >= lParams.Count)
                    return false;
                int timeZoneRef;
                // A group with an unreadable time zone or a filtered-out type is dropped without
                // failing the whole parse.
                if (tryGetTimeZone(lParams[i + 2], out timeZoneRef) && (readerTypes == null || readerTypes.Contains(lParams[i])))
                    settings.Add(new AccessPoint(
                        lParams[i], 
                        lParams[i + 1], 
                        timeZoneRef, 
                        lParams[i + 3] == "1",
                        lParams[i + 4] == "1",
                        lParams[i + 5] == "1"));
            }

            destination = new Level(id, settings, exParams);

            return true;
        }

        /// <summary>
        /// Reads readers at indexes 0 to READER.reader_id.count - 1. Here an empty time zone gives
        /// -2 instead of dropping the reader. Arm and disarm are true when their value is "*", not
        /// "1" as in the text form.
        /// </summary>
        internal static bool TryParse(ITV.Misc.Msg sprMessage, IReadOnlyList<string> readerTypes, out Level destination)
        {
            int levelNumber;
            if (!int.TryParse(sprMessage.GetParam("level"), out levelNumber))
            {
                destination = null;
                return false;
            }
            var accessPoints = new List<AccessPoint>();

            var readers = sprMessage.GetParamAsInt32("READER.reader_id.count");
            for (var i = 0; i < readers; i++)
            {
                var readerType = sprMessage.GetParam(string.Format("READER.reader_type.{0}", i));
                if (string.IsNullOrWhiteSpace(readerType) || (readerTypes != null && !readerTypes.Contains(readerType)))
                    continue;
                var timezoneStr = sprMessage.GetParam(string.Format("READER.time_zone.{0}", i));
                int timezone;
                switch (timezoneStr)
                {
                    case "":
                    case "-":
                        timezone = -2;
                        break;
                    case "*":
                        timezone = -1;
                        break;
                    default:
                        timezone = sprMessage.GetParamAsInt32(string.Format("READER.time_zone.{0}", i));
                        break;
                }

                accessPoints.Add(new AccessPoint(
                    readerType,
                    sprMessage.GetParam(string.Format("READER.reader_id.{0}", i)),
                    timezone,
                    sprMessage.GetParam(string.Format("READER.arm.{0}", i)) == "*",
                    sprMessage.GetParam(string.Format("READER.disarm.{0}", i)) == "*",
                    sprMessage.GetParam(string.Format("READER.not_download_cards.{0}", i)) == "1"));
            }

            var exParams = SprParser.Get().ExtLevelParams.ToDictionary(k => k.Value, v => sprMessage.GetParam(v.Value));
            
            destination = new Level(levelNumber, accessPoints, exParams);

            return true;
        }

        /// <summary>
        /// Checks in order: inactive level info, then the first reader matching both id and type,
        /// then its time zone. A zone of -2 gives NeverLevel and -1 gives AccessAllowed. Any other
        /// zone is allowed only if it exists and its IsActive is true at the current local time;
        /// otherwise the result is WrongTimezone.
        /// </summary>
        internal AccessState CheckAccessState(String accessPointId, String accessPointType, User.LevelInfo info)
        {
            if (!info.IsActive)
                return AccessState.NotActive;

            var ap = AccessPoints.FirstOrDefault(x => x.Id == accessPointId && x.Type == accessPointType);

            if (ap == null)
                return AccessState.WrongAccessPoint;

            var timezone = ap.TimeZone;
            switch (timezone)
            {
                case -2:
                    return AccessState.NeverLevel;
                case -1:
                    return AccessState.AccessAllowed;
            }
            Timezone tz;
            if (SprParser.Get().IntellectTimeZones.TryGetValue(timezone, out tz) && tz.IsActive)
                return AccessState.AccessAllowed;

            return AccessState.WrongTimezone;
        }
    }
}
