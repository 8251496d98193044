/*
 * Defines byte-packed mirrors of native SDK structures and converts between them and .NET dates
 * and times. Times enter through constructors that clamp or reshape a DateTime (NET_DVR_TIME_EX,
 * NET_DVR_SIMPLE_DAYTIME, NET_DVR_TIME). Those values are nested into segment, plan and validity
 * structs, and leave again through GetDateTime and ToString helpers. The work-status struct
 * compares itself with another snapshot and reports the changed areas as a CompareStatus. Small
 * event-raising extensions close the file.
 */
using System ;
using System.Runtime.InteropServices ;
using System.Linq;

namespace DorderixSDKWrapper
{
	// ACS status
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_ACS_WORK_STATUS_V50
	{
		/// <summary>
		/// Sequential layout with Pack=1 places fields in declaration order with no padding, so
		/// reordering or resizing any field shifts every later offset.
		/// </summary>
		public UInt32 dwSize;
		/// <summary>
		/// ByValArray with SizeConst embeds the array inline at exactly that many elements, so each
		/// of these arrays must keep that length when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_DOOR_NUM_256)]
		internal DoorLockStatus[] byDoorLockStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_DOOR_NUM_256)]
		internal DoorStatus[] byDoorStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_DOOR_NUM_256)]
		internal DoorLockStatus[] byMagneticStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CASE_SENSOR_NUM)]
		internal ByteToBoolEnum[] byCaseStatus;
		internal Int16 wBatteryVoltage;
		internal ByteToBoolEnum byBatteryLowVoltage;
		internal PowerSupplyStatus byPowerSupplyStatus;
		internal ByteToOpenCloseEnum byMultiDoorInterlockStatus;
		internal ByteToOpenCloseEnum byAntiSneakStatus;
		internal ByteToOpenCloseEnum byHostAntiDismantleStatus;
		internal ByteToOnlineEnum byIndicatorLightStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal ByteToOnlineEnum[] byCardReaderOnlineStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal ByteToOpenCloseEnum[] byCardReaderAntiDismantleStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal VerifyMethods[] byCardReaderVerifyMode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal ByteToArmDisarm[] bySetupAlarmStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal ByteToAlarmEnum[] byAlarmInStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_CARD_READER_NUM_512)]
		internal ByteToAlarmEnum[] byAlarmOutStatus;
		internal UInt32 dwCardNum;
		internal FireAlarmStatus byFireAlarmStatus;
		internal BatteryChargeStatus byBatteryChargeStatus;
		/// <summary>
		/// A fixed 122-element trailing array whose length counts toward the marshalled size of the
		/// whole struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 122)]
		internal Byte[] byRes2;

		/// <summary>
		/// Builds the six flags in CompareStatus constructor order. Misc covers the scalar fields;
		/// sensors covers case status; doors covers lock, door and magnetic state; readers covers
		/// online, anti-dismantle and verify mode. Inputs covers setup-alarm and alarm-in, and
		/// outputs covers alarm-out. Array Compare calls return true when equal, hence the
		/// negations. For example, if only byAlarmInStatus differs, only InputsChanged is true and
		/// Any is true. dwSize and byRes2 are never compared. Passing by ref avoids copying this
		/// large struct.
		/// </summary>
		internal CompareStatus Compare(ref NET_DVR_ACS_WORK_STATUS_V50 status)
		{
			return new CompareStatus(
				!(this.wBatteryVoltage == status.wBatteryVoltage &&
				 this.byBatteryLowVoltage == status.byBatteryLowVoltage &&
				 this.byPowerSupplyStatus == status.byPowerSupplyStatus &&
				 this.byMultiDoorInterlockStatus == status.byMultiDoorInterlockStatus &&
				 this.byAntiSneakStatus == status.byAntiSneakStatus &&
				 this.byHostAntiDismantleStatus == status.byHostAntiDismantleStatus &&
				 this.byIndicatorLightStatus == status.byIndicatorLightStatus &&
				 this.dwCardNum == status.dwCardNum &&
				 this.byFireAlarmStatus == status.byFireAlarmStatus &&
				 this.byBatteryChargeStatus == status.byBatteryChargeStatus),
				!this.byCaseStatus.Compare(status.byCaseStatus),
				!(this.byDoorLockStatus.Compare(status.byDoorLockStatus) && this.byDoorStatus.Compare(status.byDoorStatus)) ||
				 !this.byMagneticStatus.Compare(status.byMagneticStatus),
				!(this.byCardReaderOnlineStatus.Compare(status.byCardReaderOnlineStatus) && this.byCardReaderAntiDismantleStatus.Compare(status.byCardReaderAntiDismantleStatus)) ||
				 !this.byCardReaderVerifyMode.Compare(status.byCardReaderVerifyMode),
				!this.bySetupAlarmStatus.Compare(status.bySetupAlarmStatus) || !this.byAlarmInStatus.Compare(status.byAlarmInStatus),
				!this.byAlarmOutStatus.Compare(status.byAlarmOutStatus));
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_VALID_PERIOD_CFG
	{
		internal ByteToBoolEnum byEnable;                  //时间段是否有效，0-无效 1-有效
		internal ByteToBoolEnum byBeginTimeFlag;//有效开始时间是否有效，0-无效 1-有效
		internal ByteToBoolEnum byEndTimeFlag;  //有效结束时间是否有效，0-无效 1-有效
		internal Byte byTimeDurationNo; //时间段索引号
		internal NET_DVR_TIME_EX struBeginTime;     //起始时间，精确到秒
		internal NET_DVR_TIME_EX struEndTime;       //结束时间，精确到秒
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=32)]
		internal Byte[] byRes2;

		/// <summary>
		/// A null bound sets its flag to NO and fills the time with the SDK minimum for the begin
		/// bound and the SDK maximum for the end bound. byEnable is the bitwise OR of the two
		/// flags, so under the 0/1 encoding noted on the fields the period is enabled when either
		/// bound is given.
		/// </summary>
		internal NET_DVR_VALID_PERIOD_CFG(DateTime? beginDateTime, DateTime? endDateTime)
		{
			this.byBeginTimeFlag = beginDateTime == null ? ByteToBoolEnum.NO : ByteToBoolEnum.YES;
			this.struBeginTime = new NET_DVR_TIME_EX(beginDateTime, false);
			this.byEndTimeFlag = endDateTime == null ? ByteToBoolEnum.NO : ByteToBoolEnum.YES;
			this.struEndTime = new NET_DVR_TIME_EX(endDateTime, true);
			this.byEnable = this.byBeginTimeFlag | this.byEndTimeFlag;
			this.byTimeDurationNo = 0;
			// 16 << 1 = 32 elements, matching the SizeConst of byRes2.
			this.byRes2 = new Byte[SDKConsts.SERIALNO_LEN_SHORT << 1];
		}

		/// <summary>
		/// Returns an empty string when disabled, otherwise begin and end joined by "+", e.g.
		/// "01-02-20 08:00:00+31-12-29 23:59:59".
		/// </summary>
		public override String ToString()
		{
			return this.byEnable == ByteToBoolEnum.NO ? String.Empty :
				String.Join("+", this.struBeginTime.ToCoreString(), this.struEndTime.ToCoreString());
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_TIME_EX
	{
		internal UInt16 wYear;
		internal Byte byMonth;
		internal Byte byDay;
		internal Byte byHour;
		internal Byte byMinute;
		internal Byte bySecond;
		internal Byte byRes;

		/// <summary>
		/// A given value is clamped into the SDK range, e.g. 2035-06-01 becomes 2030-01-01 00:00:00
		/// and 2005-03-01 becomes 2010-01-01 00:00:00. A null value becomes the maximum when
		/// toMaxIfFail is true, otherwise the minimum. Milliseconds are dropped.
		/// </summary>
		internal NET_DVR_TIME_EX(DateTime? dateTime, Boolean toMaxIfFail)
		{
			DateTime checkedValue;

			if (dateTime.HasValue)
			{
				checkedValue = dateTime.Value;

				if (checkedValue > SDKConsts.SDK_DATE_TIME_MAX)
				{
					checkedValue = SDKConsts.SDK_DATE_TIME_MAX;
				}
				else if (checkedValue < SDKConsts.SDK_DATE_TIME_MIN)
				{
					checkedValue = SDKConsts.SDK_DATE_TIME_MIN;
				}
			}
			else
			{
				checkedValue = toMaxIfFail ? SDKConsts.SDK_DATE_TIME_MAX : SDKConsts.SDK_DATE_TIME_MIN;
			}

			this.wYear = (UInt16)checkedValue.Year;
			this.byMonth = (Byte)checkedValue.Month;
			this.byDay = (Byte)checkedValue.Day;
			this.byHour = (Byte)checkedValue.Hour;
			this.byMinute = (Byte)checkedValue.Minute;
			this.bySecond = (Byte)checkedValue.Second;
			this.byRes = 0;
		}

		/// <summary>
		/// Fields that do not form a valid date, such as month 13, yield DateTime.MinValue instead
		/// of an exception.
		/// </summary>
		internal DateTime GetDateTime()
		{
			try
			{
				return new DateTime(this.wYear, this.byMonth, this.byDay, this.byHour, this.byMinute, this.bySecond);
			}
			catch
			{
				return DateTime.MinValue;
			}
		}

		public override String ToString()
		{
			// Uses the current culture's default format, unlike ToCoreString.
			return this.GetDateTime().ToString();
		}

		public String ToCoreString()
		{
			return this.GetDateTime().ToString(CORE_DATE_TIME_FORMAT);
		}

		/// <summary>
		/// Two-digit year, day first: 1 February 2020 08:00 gives "01-02-20 08:00:00".
		/// </summary>
		internal static readonly String CORE_DATE_TIME_FORMAT = String.Format("{0} {1}", "dd-MM-yy", "HH:mm:ss");
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_SIMPLE_DAYTIME
	{
		internal Byte byHour,
					  byMinute,
					  bySecond,
					  byRes;

		/// <summary>
		/// Keeps only the time of day; the date part is discarded.
		/// </summary>
		internal NET_DVR_SIMPLE_DAYTIME(DateTime dateTime)
		{
			this.byRes = 0;
			this.byHour = (Byte)(dateTime.Hour & 255);
			this.byMinute = (Byte)(dateTime.Minute & 255);
			this.bySecond = (Byte)(dateTime.Second & 255);
		}

		/// <summary>
		/// Splits a minute count into hours and minutes, e.g. 90 gives 01:30. 1439 (23:59) is
		/// turned into 24:00, and 1440 reaches 24:00 by plain division, so both mark the end of the
		/// day.
		/// </summary>
		internal NET_DVR_SIMPLE_DAYTIME(Int32 minutes)
		{
			this.byRes = 0;
			this.byHour = (Byte)(minutes / 60);
			this.byMinute = (Byte)(minutes % 60);

			if (this.byHour == 23 && this.byMinute == 59)
			{
				this.byHour = 24;
				this.byMinute = 0;
			}

			this.bySecond = 0;
		}

		/// <summary>
		/// True gives 24:00 (end of day), false gives 00:00.
		/// </summary>
		internal NET_DVR_SIMPLE_DAYTIME(Boolean isAlways)
		{
			this.byRes = 0;
			this.byHour = isAlways ? (Byte)24 : (Byte)0;
			this.byMinute = 0;
			this.bySecond = 0;
		}

		/// <summary>
		/// Places the stored time on the fixed date 2000-01-01.
		/// </summary>
		internal DateTime ToDateTime()
		{
			return new DateTime(2000, 1, 1, this.byHour, this.byMinute, this.bySecond);
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_TIME_SEGMENT
	{
		internal NET_DVR_SIMPLE_DAYTIME struBeginTime;
		internal NET_DVR_SIMPLE_DAYTIME struEndTime;

		internal NET_DVR_TIME_SEGMENT(DateTime dateTimeBegin, DateTime dateTimeEnd)
		{
			this.struBeginTime = new NET_DVR_SIMPLE_DAYTIME(dateTimeBegin);
			this.struEndTime = new NET_DVR_SIMPLE_DAYTIME(dateTimeEnd);
		}

		internal NET_DVR_TIME_SEGMENT(Int32 beginMinutes, Int32 endMinutes)
		{
			this.struBeginTime = new NET_DVR_SIMPLE_DAYTIME(beginMinutes);
			this.struEndTime = new NET_DVR_SIMPLE_DAYTIME(endMinutes);
		}

		/// <summary>
		/// Begin is always 00:00; the end is 24:00 for a whole-day segment or 00:00 for an empty
		/// one.
		/// </summary>
		internal NET_DVR_TIME_SEGMENT(Boolean isAlways)
		{
			this.struBeginTime = new NET_DVR_SIMPLE_DAYTIME(false);
			this.struEndTime = new NET_DVR_SIMPLE_DAYTIME(isAlways);
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_SINGLE_PLAN_SEGMENT
	{
		internal ByteToBoolEnum byEnable;
		internal DoorStatusModes byDoorStatus;
		internal VerifyMethods byVerifyMode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		internal Byte[] byRes;
		internal NET_DVR_TIME_SEGMENT struTimeSegment;

		/// <summary>
		/// An enabled segment with door status and verify mode both set to INVAILD, so only the
		/// time window is carried.
		/// </summary>
		internal NET_DVR_SINGLE_PLAN_SEGMENT(DateTime dateTimeBegin, DateTime dateTimeEnd)
		{
			this.byEnable = ByteToBoolEnum.YES;
			this.byDoorStatus = DoorStatusModes.INVAILD;
			this.byVerifyMode = VerifyMethods.INVAILD;
			this.byRes = new Byte[5];
			this.struTimeSegment = new NET_DVR_TIME_SEGMENT(dateTimeBegin, dateTimeEnd);
		}
		
		/// <summary>
		/// False yields a disabled segment spanning 00:00–00:00; true yields an enabled 00:00–24:00
		/// one.
		/// </summary>
		internal NET_DVR_SINGLE_PLAN_SEGMENT(Boolean isAlways)
		{
			this.byEnable = isAlways ? ByteToBoolEnum.YES : ByteToBoolEnum.NO;
			this.byDoorStatus = DoorStatusModes.INVAILD;
			this.byVerifyMode = VerifyMethods.INVAILD;
			this.byRes = new Byte[5];
			this.struTimeSegment = new NET_DVR_TIME_SEGMENT(isAlways);
		}

		/// <summary>
		/// Shows hours and minutes only, e.g. "08:00 - 24:00. Valid: YES"; seconds are omitted.
		/// </summary>
		public override String ToString()
		{
			return String.Format("{0:D2}:{1:D2} - {2:D2}:{3:D2}. Valid: {4}",
				this.struTimeSegment.struBeginTime.byHour, this.struTimeSegment.struBeginTime.byMinute,
				this.struTimeSegment.struEndTime.byHour, this.struTimeSegment.struEndTime.byMinute,
				this.byEnable);
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_MULTI_DOOR_INTERLOCK_CFG
	{
		public UInt32 dwSize;
		internal ByteToBoolEnum byEnable;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		internal Byte[] byRes1;
		/// <summary>
		/// 8 &lt;&lt; 3 = 64 group entries, and likewise 64 elements for byRes2 below.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_MULTI_DOOR_INTERLOCK_GROUP << 3)]
		internal UInt32[] dwMultiDoorGroup;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SDKConsts.MAX_MULTI_DOOR_INTERLOCK_GROUP << 3)]
		internal Byte[] byRes2;

		/// <summary>
		/// Being a struct method, this changes only the instance it is called on; calling it on a
		/// copy leaves the original unchanged.
		/// </summary>
		internal void SetEnable(Boolean isEnable)
		{
			this.byEnable = isEnable ? ByteToBoolEnum.YES : ByteToBoolEnum.NO;
		}
	}

	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi,Pack=1)]
	internal struct NET_DVR_TIME
	{
		internal UInt32 dwYear;
		internal UInt32 dwMonth;
		internal UInt32 dwDay;
		internal UInt32 dwHour;
		internal UInt32 dwMinute;
		internal UInt32 dwSecond;

		/// <summary>
		/// Unlike NET_DVR_TIME_EX this does no clamping. shiftSecond adds one second before
		/// splitting, so 2020-12-31 23:59:59 becomes 2021-01-01 00:00:00 across every field.
		/// </summary>
		internal NET_DVR_TIME(DateTime dateTime, Boolean shiftSecond = false)
		{
			DateTime checkedValue = shiftSecond ? dateTime.AddSeconds(1) : dateTime;
			
			this.dwYear = (UInt32)checkedValue.Year;
			this.dwMonth = (UInt32)checkedValue.Month;
			this.dwDay = (UInt32)checkedValue.Day;
			this.dwHour = (UInt32)checkedValue.Hour;
			this.dwMinute = (UInt32)checkedValue.Minute;
			this.dwSecond = (UInt32)checkedValue.Second;
		}

		/// <summary>
		/// Invalid field values yield DateTime.MinValue rather than an exception; values beyond
		/// Int32 range wrap when cast.
		/// </summary>
		internal DateTime GetDateTime()
		{
			try
			{
				return new DateTime((Int32)this.dwYear, (Int32)this.dwMonth, (Int32)this.dwDay, (Int32)this.dwHour, (Int32)this.dwMinute, (Int32)this.dwSecond);
			}
			catch
			{
				return DateTime.MinValue;
			}
		}

		public override String ToString()
		{
			return this.GetDateTime().ToString();
		}
	}

	// Lib extensions
	internal static class EventExtension
	{
		/// <summary>
		/// Returns true when at least one subscriber was invoked and false when there are none. An
		/// exception from a handler propagates to the caller, and later handlers in the invocation
		/// list are not run.
		/// </summary>
		internal static Boolean Raise<T>(this EventHandler<T> theEvent, Object source, T args) where T : EventArgs
		{
			EventHandler<T> handler = theEvent;

			if (handler != null)
			{
				handler(source, args);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates a fresh EventArgs for each raise.
		/// </summary>
		internal static Boolean Raise(this EventHandler theEvent, Object source)
		{
			EventHandler handler = theEvent;

			if (handler != null)
			{
				handler(source, new EventArgs());
				return true;
			}

			return false;
		}
	}
}
