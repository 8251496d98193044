/*
 * Holds only integer constants naming the fields of a reg_t record, with no instance members. The
 * numbers are sparse and grouped, so a new key needs a value not already in use.
 */
namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	class reg_t
	{
		// Parameter names for reg_t record
		internal const int TIMESTAMP_LOCAL = 2;
		internal const int TIMESTAMP_UTC = 3;
		internal const int REGCODE = 4;
		internal const int ACP_LOCATION = 5;
		internal const int ACP_SIDE = 6;
		internal const int RDR_LOCATION = 7;
		internal const int OLD_ZONE = 8;
		internal const int NEW_ZONE = 9;
		internal const int USR_ZONE = 10;
		internal const int ID = 11;
		internal const int GUID = 12;
		internal const int REASON = 13;
		internal const int MODULE_LOCATION = 14;
		internal const int MEM_TYPE = 15;
		internal const int DB_EVENT = 16;
		internal const int MD_LOCATION = 20;
		internal const int MD_EVENT = 21;

		/// <summary>
		/// The ALZONE_ keys form their own block, running from 30 to 34.
		/// </summary>
		internal const int ALZONE_ID = 30;
		internal const int ALZONE_EVT_SRC = 31;
		internal const int ALZONE_EVT_REA = 32;
		internal const int ALZONE_FUNCSTATE = 33;
		internal const int ALZONE_PFUNCSTATE = 34;

		/// <summary>
		/// Keys 50 to 55 run without gaps.
		/// </summary>
		internal const int HTTP_EVT = 50;
		internal const int HTTP_LOGIN = 51;
		internal const int HTTP_DATAID = 52;
		internal const int RCP_MODE = 53;
		internal const int ACP_STATE = 54;
		internal const int ORDER_NUMBER = 55;

		internal const int ADDITIONAL_INFO = 127;

		/// <summary>
		/// 1000 lies far beyond the next highest key, 127.
		/// </summary>
		internal const int LOCK_RDR_OFF_REASON = 1000;
	}
}
