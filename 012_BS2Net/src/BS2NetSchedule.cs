/*
 * Copies a schedule between the managed BS2NetSchedule object and a native BS2Schedule block by
 * reading and writing raw byte offsets. The block holds an id at 0, a 144-byte name at 4, a daily
 * flag at 148 and a holiday count at 149. It holds a daily or weekly body at 152, chosen by that
 * flag, and holiday entries from 2320. The callers own both the object and the native memory;
 * these methods only fill in one from the other.
 */
using System.Runtime.InteropServices;

namespace BS2Net
{
	public class BS2NetSchedule
	{
		private uint m_id;

		private string m_name;

		private bool m_isDaily;

		private byte m_numHolidayShedules;

		private BS2NetWeeklySchedule m_weekly;

		private BS2NetDailySchedule m_daily;

		private BS2NetRefArray<BS2NetHolidaySchedule> m_holidaySchedules;

		public BS2NetSchedule()
		{
			m_id = 0;
			m_name = string.Empty;
			m_isDaily = false;
			m_numHolidayShedules = 0;
			m_weekly = new BS2NetWeeklySchedule();
			m_daily = new BS2NetDailySchedule();
			// Built with room for 4 holiday entries; both conversion loops walk the whole array,
			// not NumHolidayShedules.
			m_holidaySchedules = new BS2NetRefArray<BS2NetHolidaySchedule>(4);
		}

		/// <summary>
		/// Fills an existing result in place rather than returning a new object, so its Weekly,
		/// Daily and HolidaySchedules objects keep their identity.
		/// </summary>
		internal static unsafe void FromBS2Schedule(BS2Schedule* source, BS2NetSchedule result)
		{	
			result.m_id = *((uint*)(source + 0));	
			BS2NetUtils.CharArrayToString((sbyte*)((long)(source)+4), 144, out result.m_name);	
			result.m_isDaily = ((byte*)source)[148] != 0;	
			result.m_numHolidayShedules = ((byte*)source)[149];			
			// Tests the raw flag byte, so any non-zero value selects the daily layout. The body
			// that is not chosen is left as it was in result.
			if (((byte*)source)[148] != 0)
			{
				BS2NetDailySchedule.FromBS2DailySchedule((BS2DailySchedule*)((long)(source)+152), result.m_daily);
			}
			else
			{
				BS2NetWeeklySchedule.FromBS2WeeklySchedule((BS2WeeklySchedule*)((long)(source)+152), result.m_weekly);
			}
			for (int id = 0 ; id < result.m_holidaySchedules.Count; id++)
			{
				// Each holiday entry is 28 bytes. If Count is 4, entries start at 2320, 2348, 2376
				// and 2404.
				BS2NetHolidaySchedule.FromBS2HolidaySchedule((BS2HolidaySchedule*)((long)(source) + id * 28 + 2320), result.m_holidaySchedules[id]);
			}
		}

		internal static unsafe void ToBS2Schedule(BS2NetSchedule source, BS2Schedule* result)
		{	
			*((uint*)((long)(result) + 0)) = source.m_id;	
			BS2NetUtils.StringToCharArray(source.m_name, (sbyte*)((long)(result) + 4), 144);	
			((byte*)result)[148] = source.m_isDaily ? (byte)1 : (byte)0;	
			((byte*)result)[149] = source.m_numHolidayShedules;		
			// Only the body that IsDaily selects is written at offset 152. The other managed body
			// is ignored, so both share the same native bytes.
			if (source.m_isDaily)
			{
				BS2NetDailySchedule.ToBS2DailySchedule(source.m_daily, (BS2DailySchedule*)((long)(result) + 152));
			}
			else
			{
				BS2NetWeeklySchedule.ToBS2WeeklySchedule(source.m_weekly, (BS2WeeklySchedule*)((long)(result) + 152));
			}
			for (int id = 0 ; id < source.m_holidaySchedules.Count; id++)
			{
				BS2NetHolidaySchedule.ToBS2HolidaySchedule(source.m_holidaySchedules[id], (BS2HolidaySchedule*)((long)(result) + id * 28 + 2320));
			}
		}


		public uint Id 
		{
			get	{return this.m_id;}
            set { this.m_id = value; }
		}

		public string Name 
		{
			get	{return this.m_name;}
            set { this.m_name = value; }
		}

		public bool IsDaily 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_isDaily;}
			[param: MarshalAs(UnmanagedType.U1)]
            set { this.m_isDaily = value; }
		}

		public byte NumHolidayShedules 
		{
			get	{return this.m_numHolidayShedules;}
            set { this.m_numHolidayShedules = value; }
		}

		public BS2NetWeeklySchedule Weekly 
		{
			get	{return this.m_weekly;}
		}

		public BS2NetDailySchedule Daily 
		{
			get	{return this.m_daily;}
		}

		public BS2NetRefArray<BS2NetHolidaySchedule> HolidaySchedules 
		{
			get	{return this.m_holidaySchedules;}
		}
	}
}
