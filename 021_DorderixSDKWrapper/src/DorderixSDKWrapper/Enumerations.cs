/*
 * Declares the enumerations the wrapper uses to give names to numeric codes. Most are backed by
 * byte, and a few by ushort or uint. Members without an explicit value follow C# numbering: each
 * is one more than the previous member, and the count starts at zero unless the first member is
 * set. CardParamEnum and CardReaderFunction are bit flags meant to be combined with bitwise OR.
 */
using ExtentionLib.FingerprintsCapture;
using System;

namespace DorderixSDKWrapper
{
    internal enum ActivationStatus : byte
    {
        INVALID,
        ACTIVATED,
        NOT_ACTIVATED
    }

	internal enum AlarmInSensivity : byte
	{
		SENS_10,
		SENS_250,
		SENS_500,
		SENS_750
	}

	internal enum AlarmType : byte
	{
		INVALID,
		NORMAL_OPEN,
		NORMAL_CLOSE
	}

	internal enum AlarmOutMode : byte
	{
		NON_PULSE,
		PULSE
	}

	/// <summary>
	/// A raw byte 0 casts to NO_ALARM and 1 casts to ALARM. Any other byte still casts without
	/// error but matches no named member.
	/// </summary>
	internal enum ByteToAlarmEnum : byte
	{
		NO_ALARM,
		ALARM
	}

	internal enum ByteToArmDisarm : byte
	{
		DISARMED,
		ARMED
	}
	
	internal enum AttendanceStatus : byte
	{
		UNDEFINED,		//	未定义
		CHECK_IN,		//  上班
		CHECK_OUT,		//  下班
		BREAK_OUT,		//  开始休息
		BREAK_IN,		//  结束休息
		OVERTIME_IN,	//  开始加班
		OVERTIME_OUT,	//  结束加班
	}

	internal enum BatteryChargeStatus : byte
	{
		INVALID,
		CHARGINGG,
		UNCHARGED
	}

	internal enum ByteToBoolEnum : byte
	{
		NO,
		YES
	}

	/// <summary>
	/// The order is reversed from ByteToBoolEnum: 0 means YES and 1 means NO, so casting the same
	/// byte to the two enums gives opposite answers.
	/// </summary>
	internal enum ByteToBoolInvertedEnum : byte
	{
		YES,
		NO
	}

	/// <summary>
	/// Numbering starts at 1000, so PROCESSING is 1001 and SEND_WAIT is 1006, and a status of zero
	/// matches no member.
	/// </summary>
	internal enum CallbackStatus : uint
	{
		SUCCESS = 1000,
		PROCESSING,
		FAILED,
		EXCEPTION,
		LANGUAGE_MISMATCH,
		DEV_TYPE_MISMATCH,
		SEND_WAIT
	}

	internal enum CardModelTypesEnum : byte
	{
		EMPTY,
		MIFARE_S50,
		MIFARE_S70,
		FM1208_CPU_CARD,
		FM1216_CPU_CARD,
		/// <summary>
		/// No member has the value 5, and NFC follows ID_CARD as 7.
		/// </summary>
		ID_CARD = 6,
		NFC
	}

	/// <summary>
	/// Each member is a single distinct bit, so values combine: PARAM_CARD_VALID | PARAM_NAME gives
	/// 0x0801, and a bitwise AND tests each bit. FLOOR_NUMBER at 0x20000 needs more than 16 bits,
	/// so a ushort could not hold it.
	/// </summary>
	[Flags]
	internal enum CardParamEnum : uint
	{
		PARAM_CARD_VALID		 = 0x0001,
		PARAM_VALID				 = 0x0002,
		PARAM_CARD_TYPE			 = 0x0004,
		PARAM_DOOR_RIGHT		 = 0x0008,
		PARAM_LEADER_CARD		 = 0x0010,
		PARAM_SWIPE_NUM			 = 0x0020,
		PARAM_GROUP				 = 0x0040,
		PARAM_PASSWORD			 = 0x0080,
		PARAM_RIGHT_PLAN		 = 0x0100,
		PARAM_SWIPED_NUM		 = 0x0200,
		PARAM_EMPLOYEE_NO		 = 0x0400,
		PARAM_NAME				 = 0x0800,
		PARAM_DEPARTMENT_NO		 = 0x1000,
		SCHEDULE_PLAN_NO		 = 0x2000,
		SCHEDULE_PLAN_TYPE		 = 0x4000,
		ROOM_NUMBER				 = 0x8000,
		SIM_NO					 = 0x10000,
		FLOOR_NUMBER			 = 0x20000
	}

	internal enum CardReaderTypesEnum : byte
	{
		INVALID = 0,
		IC_CARD_READER = 1,
		/// <summary>
		/// This member follows IC_CARD_READER, so ID_CARD_CARD_READER is 2, QR_CODE_CARD_READER is
		/// 3 and FINGERPRINT_RECORDER is 4.
		/// </summary>
		ID_CARD_CARD_READER,
		QR_CODE_CARD_READER,
		FINGERPRINT_RECORDER
	}

	internal enum CardSwipeTypesEnum : byte
	{
		INVALID = 0,
		QR_CODE = 1,
	}

	internal enum ByteToValidEnum : byte
	{
		Invalid,
		Valid
	}

	internal enum ByteToOnlineEnum : byte
	{
		OFFLINE,
		ONLINE
	}

	internal enum CardTypesEnum : byte
	{
		INVALID,
		ORDINARY_CARD,	//  普通卡
		DISABLE_CARD,	//	禁用卡
		BLACK_LIST_CARD,//	黑名单卡
		PATROL_CARD,	//  巡更卡
		STRESS_CARD,	//  胁迫卡
		SUPER_CARD,		//	超级卡
		CLIENT_CARD,	//  客人卡	
		REMOVE_CARD	,	//	解除卡
		EMPLOYEE_CARD,	//  员工卡	
		EMERGENCY_CARD,	//  应急卡	
		EMERGENCY_MANAGEMENT_CARD,	//  应急管理卡	
	}

	internal enum CommonInputMode : byte
	{
		NORMAL_CLOSED,
		NORMAL_OPEN
	}

	internal enum ByteToOpenCloseEnum : byte
	{
		CLOSE,
		OPEN
	}

	internal enum DetectorType : ushort
	{
		EMERGENCY_SWITCH,                 //紧急按钮
		DOOR_MAGNETIC,                    //门磁
		SMOKE,                            //烟感
		ACTIVE_INFRARED,                  //对射红外
		PASSIVE_INFRARED,                 //被动红外
		GLASS_BREAK,                      //玻璃破碎
		VIBRATION,                        //震动
		DUAL_TECH_PIR,                    //双技术
		TRIPLE_TECH_PIR,                  //三技术
		HUMIDITY,                         //湿度湿度传感器
		TEMPERATURE,                      //温度传感器
		COMBUSTIBLE_GAS,	              //可燃气体报警器
		DYNAMIC_SWITCH,	                  //动力开关
		CONTROL_SWITCH,	                  //阻尼开关
		/// <summary>
		/// 0xFFFF is the largest ushort. This member therefore sits far past CONTROL_SWITCH (13),
		/// and the values 14 to 65534 have no name.
		/// </summary>
		OTHER_DETECTOR = 0xFFFF,            //其他
	}

	/// <summary>
	/// Every value is set explicitly, from 0 to 48 with no gaps, so reordering the lines would not
	/// change any member's number.
	/// </summary>
	internal enum CardReaderType : byte
	{
		DISABLE = 0,
		K110XM_MK_C_CK = 1,
		K192AM_AMP = 2,
		K192BM_BMP = 3,
		K182AM_AMP = 4,
		K182BM_BMP = 5,
		K182AMF_ACF = 6,
		WIEGAND_OR_485_OFFLINE = 7,
		K1101M_MK = 8,
		K1101C_CK = 9,
		K1102M_MK_M_A = 10,
		K1102C_CK = 11,
		K1103M_MK = 12,
		K1103C_CK = 13,
		K1104M_MK = 14,
		K1104C_CK = 15,
		K1102S_SK_S_A = 16,
		K1102G_GK = 17,
		K1100S_B = 18,
		K1102EM_EMK = 19,
		K1102E_EK = 20,
		K1200EF = 21,
		K1200MF = 22,
		K1200CF = 23,
		K1300EF = 24,
		K1300MF = 25,
		K1300CF = 26,
		K1105E = 27,
		K1105M = 28,
		K1105C = 29,
		K182AMF = 30,
		K196AMF = 31,
		K194AMP = 32,
		K1T200EF_EF_C_MF_MF_C_CF_CF_C = 33,
		K1T300EF_EF_C_MF_MF_C_CF_CF_C = 34,
		K1T105E_EC_M_MC_C_CC = 35,
		K1T803F_FM_FS_FE = 36,
		K1A801F_FM_FS_FE = 37,
		K1107M_MK = 38,
		K1107E_EK = 39,
		K1107S_SK = 40,
		K1108M_MK = 41,
		K1108E_EK = 42,
		K1108S_SK = 43,
		K1200F = 44,
		K1S110I = 45,
		K1T200MPG_PGC = 46,
		K1T200MPZ_PZC = 47,
		K1109H = 48,
	}

	internal enum CardReaderChannel : ushort
	{
		WIEGAND_OR_OFFLINE = 0,
		RS485A = 1,
		RS485B = 2
	}

	internal enum DeviceCallbackModesEnum : byte
	{
		FINISHED_ALL,
		FINISHED_PARTIALY
	}

	/// <summary>
	/// Numbering runs from SLEEP at 1 to NORMAL at 4, so zero has no member.
	/// </summary>
	internal enum DoorStatus : byte
	{
		SLEEP = 1,
		NORMALLY_OPEN,
		NORMALLY_CLOSED,
		NORMAL
	}

	internal enum DoorStatusModes : byte
	{
		/// <summary>
		/// INVAILD takes zero, so the explicit 1 on SLEEP equals the value it would get anyway.
		/// </summary>
		INVAILD,
		SLEEP = 1,
		/// <summary>
		/// SLEEP is 1, REMAIN_OPEN follows as 2,
		/// and REMAIN_CLOSE is 3.
		/// </summary>
		REMAIN_OPEN,
		REMAIN_CLOSE
	}

	internal enum DoorLockStatus : byte
	{
		CLOSED,
		OPEN,
		DAMAGE_SHORT,
		DAMAGE_BREAKING,
		ABNORMAL_ALARM
	}

	/// <summary>
	/// A reader with fingerprint and face reports FINGERPRINT | FACE = 3, and adding FINGER_VEIN
	/// (4) gives 7.
	/// </summary>
	[Flags]
	internal enum CardReaderFunction : ushort
	{
		FINGERPRINT = 0x0001,//指纹
		FACE = 0x0002,//人脸
		FINGER_VEIN = 0x0004,//指静脉

	}

	internal enum EnvirMode : byte 
	{
		INVALID,
		INDOOR,	//室内
		OTHER	//室外
	}

    /// <summary>
    /// Zero is FAILED and 1 is SUCCEEDED, while codes 2 to 9 name specific outcomes other than
    /// plain success.
    /// </summary>
    internal enum CardReaderRecvStatusEnum : byte
    {
        FAILED,                 //失败
        SUCCEEDED,				//成功
        OFFLINE,				//离线
        POOR_QUALITY,			//图片质量差
        MEMORY_FULL,			//设备存储空间不足
        FP_ALREADY_EXISTS,		//指纹已存在
        ID_ALREADY_EXISTS,		//ID已存在
        INVALID_FP_ID,			//无效的指纹ID
        NO_NEED_TO_CONFIGURE,	//无需再配置
        FP_TYPE_NOT_SUPPORTED   //指纹类型不支持
    }
}
