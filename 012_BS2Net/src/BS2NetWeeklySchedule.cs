/*
 * Represents a week as seven day schedules indexed by the constants below. It converts them to and
 * from native memory as consecutive 24-byte BS2DaySchedule blocks.
 */
namespace BS2Net
{
    public class BS2NetWeeklySchedule
    {
        /// <summary>
        /// Indices run Sunday 0 to Saturday 6 and select entries in Schedule.
        /// </summary>
        public const int SUNDAY = 0;//sun, 0

        public const int MONDAY = 1;//mon, 1

        public const int TUESDAY = 2;//tue, 2

        public const int WEDNESDAY = 3;//wen, 3

        public const int THURSDAY = 4;//thu, 4

        public const int FRIDAY = 5;//fri, 5

        public const int SATURDAY = 6;//sat, 6

        private BS2NetRefArray<BS2NetDaySchedule> m_schedule;

        public BS2NetWeeklySchedule()
        {
            this.m_schedule = new BS2NetRefArray<BS2NetDaySchedule>(7);
        }		
		
        /// <summary>
        /// Day n starts at n*24; with 7 entries Saturday starts at 144 and the block spans 168
        /// bytes.
        /// </summary>
        internal static unsafe void FromBS2WeeklySchedule(BS2WeeklySchedule* source, BS2NetWeeklySchedule result)
		{
			for (int id = 0 ; id < result.m_schedule.Count; id++)
			{
				BS2NetDaySchedule.FromBS2DaySchedule((BS2DaySchedule*)((long)(source) + id * 24), result.m_schedule[id]);
			}
		}

        internal static unsafe void ToBS2WeeklySchedule(BS2NetWeeklySchedule source, BS2WeeklySchedule* result)
		{
			for (int id = 0 ; id < source.m_schedule.Count; id++)
			{
				BS2NetDaySchedule.ToBS2DaySchedule(source.m_schedule[id], (BS2DaySchedule*)((long)(result) + id * 24));
			}
		}

        /// <summary>
        /// No setter, so callers edit the existing day entries in place.
        /// </summary>
        public BS2NetRefArray<BS2NetDaySchedule> Schedule
        {
            get { return this.m_schedule; }
        }
    }
}
