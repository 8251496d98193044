/*
 * Holds a date-based schedule: a start date, a day count and 90 per-day schedules. It converts
 * them to and from the native record, passing the date through the shared timestamp helpers.
 */
using System;

namespace BS2Net
{
    public class BS2NetDailySchedule
    {
        private DateTime m_startDate;
        private byte m_numDays;
        private BS2NetRefArray<BS2NetDaySchedule> m_schedule;

        public BS2NetDailySchedule()
        {
            // The default start date is whatever the helper maps timestamp 0 to.
            m_startDate = BS2NetUtils.BS2TimeStampToDateTime(0);
            m_numDays = 0;
            m_schedule = new BS2NetRefArray<BS2NetDaySchedule>(90);
        }

        unsafe internal static void FromBS2DailySchedule(BS2DailySchedule* source, BS2NetDailySchedule result)
        {
            result.m_startDate = BS2NetUtils.BS2TimeStampToDateTime(source->startDate);
            result.m_numDays = source->numDays;

            // All 90 day slots are converted into the existing day objects, whatever numDays
            // holds.
            for (int i = 0; i < result.m_schedule.Count; i++)
                BS2NetDaySchedule.FromBS2DaySchedule(&source->schedule[i], result.m_schedule[i]);
        }

        unsafe internal static void ToBS2DailySchedule(BS2NetDailySchedule source, BS2DailySchedule* result)
        {
            // The date is turned back into a native timestamp before the days are written, and
            // every slot is written, used or not.
            result->startDate = BS2NetUtils.DateTimeToBS2TimeStamp(source.m_startDate);
            result->numDays = source.m_numDays;

            for (int i = 0; i < source.m_schedule.Count; i++)
                BS2NetDaySchedule.ToBS2DaySchedule(source.m_schedule[i], &result->schedule[i]);
        }

        public DateTime StartDate
        {
            get { return (m_startDate); }
            set { m_startDate = value; }
        }

        public byte NumDays
        {
            get { return (m_numDays); }
            set { m_numDays = value; }
        }

        public BS2NetRefArray<BS2NetDaySchedule> Schedule
        {
            get { return (m_schedule); }
        }
    }
}
