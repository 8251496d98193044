/*
 * Defines a time period of two 16-bit values, and a day schedule that holds up to five such
 * periods with a count. Each day conversion copies the count and then converts all five period
 * slots through BS2NetTimePeriod. The native day record must therefore contain five periods even
 * when the count is smaller.
 */
namespace BS2Net
{
    public class BS2NetTimePeriod
    {
        private short m_startTime;
        private short m_endTime;
       
        public BS2NetTimePeriod()
        {
            m_startTime = 0;
            m_endTime = 0;
        }

        /// <summary>
        /// Copies the start and end values exactly, without checking that start comes before end.
        /// </summary>
        unsafe internal static void FromBS2TimePeriod(BS2TimePeriod* source, BS2NetTimePeriod result)
        {
            result.m_startTime = source->startTime;
            result.m_endTime = source->endTime;
        }

        unsafe internal static void ToBS2TimePeriod(BS2NetTimePeriod source, BS2TimePeriod* result)
        {
            result->startTime = source.m_startTime;
            result->endTime = source.m_endTime;
        }

        public short StartTime
        {
            get { return (m_startTime); }
            set { m_startTime = value; }
        }

        public short EndTime
        {
            get { return (m_endTime); }
            set { m_endTime = value; }
        }
    }

    public class BS2NetDaySchedule
    {
        private byte m_numPeriods;
        private BS2NetRefArray<BS2NetTimePeriod> m_periods;

        public BS2NetDaySchedule()
        {
            m_numPeriods = 0;
            m_periods = new BS2NetRefArray<BS2NetTimePeriod>(5);
        }

        unsafe internal static void FromBS2DaySchedule(BS2DaySchedule* source, BS2NetDaySchedule result)
        {
            // numPeriods is stored as given. The loop below ignores it and converts all five
            // slots, so a count of 2 still reads periods 0 through 4.
            result.m_numPeriods = source->numPeriods;

            for(int i = 0; i < result.m_periods.Count; i++)
                BS2NetTimePeriod.FromBS2TimePeriod(&source->periods[i], result.m_periods[i]);
        }

        unsafe internal static void ToBS2DaySchedule(BS2NetDaySchedule source, BS2DaySchedule* result)
        {
            result->numPeriods = source.m_numPeriods;

            for (int i = 0; i < source.m_periods.Count; i++)
                BS2NetTimePeriod.ToBS2TimePeriod(source.m_periods[i], &result->periods[i]);
        }

        public byte NumPeriods
        {
            get { return (m_numPeriods); }
            set { m_numPeriods = value; }
        }

        public BS2NetRefArray<BS2NetTimePeriod> Periods
        {
            get { return (m_periods); }
        }
    }
}
