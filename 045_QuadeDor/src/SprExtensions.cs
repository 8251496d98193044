/*
 * Date arithmetic for repeating periods, plus text forms of access-level lists.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SharpUtils;
    internal static class SprExtensions
    {
        internal static int GetPeriodDay(this DateTime date, int period, DateTime refDate)
        {
            var intervalDays = (int)(date.Date - refDate.Date).TotalDays;
            // Days are counted between dates only, ignoring time. With period 7, 10 days after
            // refDate gives 3 and 3 days before gives -3 + 7 = 4. 14 days before gives 0 + 7,
            // which the next line turns into 0.
            var periodDay = intervalDays % period + (intervalDays < 0 ? period : 0);
            return periodDay != period ? periodDay : 0;
        }

        internal static int GetTimeOfDayMinutes(this DateTime dateTime)
        {
            return dateTime.Hour * 60 + dateTime.Minute;
        }

        internal static string GetLevelId(this IEnumerable<int> levelList)
        {
            // For example, 3, -1, -2 give "3,*,-".
            return string.Join(",", levelList.Select(l => l == -2 ? "-" : l == -1 ? "*" : l.ToString()));
        }

        internal static string GetLevelId(this IEnumerable<SharpUtils.User.LevelInfo> levelList)
        {
            const string INHERITED_MARKER = ",";
            // A leading comma marks inherited levels, which are not listed: inherited 5 plus own 2
            // give ",2".
            string temporary = levelList.Any(l => l.Inherited) ? INHERITED_MARKER : "";
            return temporary + string.Join(",", levelList.Where(l => !l.Inherited).Select(l => l.Id == -2 ? "-" : l.Id == -1 ? "*" : l.Id.ToString()));
        }
    }
}
