/*
 * Maps numeric event codes from the API to core action names. Each name is cut to at most 16
 * characters, and an unknown code falls back to the event's own Kind text.
 */
using System.Collections.Generic;

namespace QuadeDor
{
	static class JsonEvents
	{
		/// <summary>
		/// Filled once by the static constructor and only read afterwards.
		/// </summary>
		private static Dictionary<string, string> m_syncMap = new Dictionary<string, string>();

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so listing a code twice would make the type
		/// fail to initialise.
		/// </summary>
		static JsonEvents()
		{

			//Event Codes
			m_syncMap.Add("1", "ACCESS_IN");
			m_syncMap.Add("3", "PASSAGE_ABSENT");
			m_syncMap.Add("5", "ACCESS_FORBID_UC");
			m_syncMap.Add("10", "ACCESS_FORBID");
			m_syncMap.Add("11", "READER_ACCESS_REQUEST");
			m_syncMap.Add("12", "BUTTON_ACCESS_REQUEST");
			m_syncMap.Add("13", "BUTTON_PASSAGE_ABSENT");
			m_syncMap.Add("14", "BUTTON_PASSEGE_PRESENT");
			m_syncMap.Add("15", "EMERGENCY_PASSAGE");
			m_syncMap.Add("16", "FREE_PASSAGE_PRESENT");
			m_syncMap.Add("20", "PASSAGE_ERROR");
			m_syncMap.Add("31", "READER_MANUAL_OPEN_MODE");
			m_syncMap.Add("32", "READER_MANUAL_CLOSE_MODE");
			m_syncMap.Add("33", "READER_MANUAL_DUTY_MODE");
			m_syncMap.Add("35", "ALL_FLOOR_BUTTON_ACCESS");
			m_syncMap.Add("36", "RDR_BLOCKADE_ON");
			m_syncMap.Add("37", "RDR_BLOCKADE_OFF");
			m_syncMap.Add("38", "ACCESS_FREE_ON");
			m_syncMap.Add("39", "ACCESS_FREE_OFF");
			m_syncMap.Add("40", "READER_SET_OPEN");
			m_syncMap.Add("41", "READER_SET_CLOSE");
			m_syncMap.Add("42", "READER_SET_DUTY");
			m_syncMap.Add("43", "READER_OPENONCE");
			m_syncMap.Add("44", "RDR_SET_ARC_ON");
			m_syncMap.Add("45", "RDR_SET_ARC_OFF");
			m_syncMap.Add("46", "RDR_OPENONCE_ABS");
			m_syncMap.Add("47", "RDR_OPENONCE_COM");
			m_syncMap.Add("51", "DOOR_FORCED_ALARM");
			m_syncMap.Add("53", "DOOR_FORCED_NORM");
			m_syncMap.Add("60", "RELAY_ON");
			m_syncMap.Add("61", "RELAY_OFF");
			m_syncMap.Add("62", "LIFT_SET_OPEN");
			m_syncMap.Add("63", "LIFT_SET_CLOSE");
			m_syncMap.Add("64", "LIFT_SET_DUTY");
			m_syncMap.Add("100", "ZONE_ALARM");
			m_syncMap.Add("101", "ZONE_GUARD");
			m_syncMap.Add("102", "ZONE_READY");
			m_syncMap.Add("103", "ZONE_NOT_READY");
			m_syncMap.Add("104", "ZONE_DISRUPT");
			m_syncMap.Add("105", "ZONE_SHORT_SC");
			m_syncMap.Add("106", "ZONE_UNSTABLE");
			m_syncMap.Add("107", "ZONE_STABLE");
			m_syncMap.Add("108", "ZONE_CORRECT");
			m_syncMap.Add("111", "TAMPER_ALARM");
			m_syncMap.Add("112", "TAMPER_GUARD");
			m_syncMap.Add("150", "PS_TROUBLE");
			m_syncMap.Add("161", "DC_NORM");
			m_syncMap.Add("162", "AC_NORM");
			m_syncMap.Add("163", "DC_LOW");
			m_syncMap.Add("164", "DC_HIGH");
			m_syncMap.Add("165", "AC_ABSENT");
			m_syncMap.Add("170", "POR");
			m_syncMap.Add("172", "PROGRAMM_MODE");
			m_syncMap.Add("173", "WORK_MODE");
			m_syncMap.Add("180", "SUMMER_TIME");
			m_syncMap.Add("181", "WINTER_TIME");
			m_syncMap.Add("201", "LOST_CONNECT");
			m_syncMap.Add("202", "SET_CONNECT");
			m_syncMap.Add("203", "UNSTABLE_CONNECT");
			m_syncMap.Add("301", "GROUP_MASK");
			m_syncMap.Add("302", "GROUP_UNMASK");
			m_syncMap.Add("303", "GROUP_CMD_FORBID");
			m_syncMap.Add("304", "GROUP_CMD_FAILED");
			m_syncMap.Add("305", "GROUP_CONTROL_REQUEST");
			m_syncMap.Add("310", "INTER_GROUP_UNMA");
			m_syncMap.Add("311", "INTER_GROUP_MASK");
			m_syncMap.Add("312", "OPERATOR_GROUP_UNMASK");
			m_syncMap.Add("313", "OPERATOR_GROUP_MASK");
			m_syncMap.Add("315", "EMERGENCY_MASK");
			m_syncMap.Add("316", "GROUP_ALARM");
			m_syncMap.Add("434", "FS_ZONE_NORM");
			m_syncMap.Add("435", "FS_ZONE_ALARM");
			m_syncMap.Add("436", "FIRE_ALARM_OFF");
			m_syncMap.Add("437", "FIRE_ALARM_ON");
			m_syncMap.Add("438", "OPERATOR_FIRE_ALARM_OFF");
			m_syncMap.Add("440", "BLOCK_READER_OFF");
			m_syncMap.Add("441", "BLOCK_READER_ON");
			m_syncMap.Add("442", "BUTTON_OPEN");
			m_syncMap.Add("443", "BUTTON_DUTY");
			m_syncMap.Add("1001", "OPERATOR_LOGIN");
			m_syncMap.Add("1002", "OPERATOR_ACTION");
		}

		/// <summary>
		/// A mapped code returns its name, cut to 16 characters. For example, "14" gives
		/// BUTTON_PASSEGE_P and "312" gives OPERATOR_GROUP_U, while "1" returns ACCESS_IN
		/// unchanged.
		/// </summary>
		internal static string GetTrimmedEventByLid(JEvent.Message message)
		{
			if (m_syncMap.ContainsKey(message.LID))
			{
				//15 symbols + null
				if (m_syncMap[message.LID].Length <= 16)
					return m_syncMap[message.LID];
				return m_syncMap[message.LID].Substring(0, 16);
			}
			else
			{
				// For an unknown code the Kind text from the API is used and cut the same way, so
				// the result never exceeds 16 characters.
				if (message.Kind.Length <= 16)
					return message.Kind;
				return message.Kind.Substring(0, 16);
			}

		}
	}
}
