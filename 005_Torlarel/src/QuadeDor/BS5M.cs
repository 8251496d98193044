/*
 * Maps a BS5M device's system parameters to and from named host settings, and its I/O event table
 * to and from indexed IO.* settings. GetUpdateParamsDictionary reads the device list into a
 * dictionary of 28 names. getCfgNative builds the reverse set from ItvParams under the same names
 * and keys and merges changed values into the device's current list. getIoEventNative and
 * setIoEvents move events between records and IO.* settings; each event carries an active level
 * (start_value) as well as its code, output, delay and count.
 */
using static TorlaRel.BS5MParams;
using static TorlaRel.DeviceSDK;
using ITV.Misc;
using System;
using System.Collections.Generic;

namespace QuadeDor
{
	/// <summary>
	/// Контроллер BioStation
	/// </summary>
	class BS5M : Controller
	{
		/// <summary>
		/// Hands the message straight to Controller and adds nothing to its setup.
		/// </summary>
		public BS5M(Msg prms)
			: base(prms)
		{
	  
		}

		/// <summary>
		/// Builds the name-to-value map with one id lookup per setting; being static, it can be
		/// called without a controller instance.
		/// </summary>
		internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
		{
			// Some names differ from their keys: sensor is read from SYS_KEY_INPUT_MODE and
			// sensor_timeout from SYS_KEY_BUTTON_RELAY_TIMEOUT, and getCfgNative writes both back
			// to those same keys, so the mapping round-trips.
			return new Dictionary<string, object>
			{
				{ "acs_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_TYPE).value },
					
				{ "direction", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_DIRECTION).value },

				{ "scan_type", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_TYPE).value },
				{ "scan_far", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_FAR).value},
				{ "scan_finger_rotate", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_FINGER_ROTATE).value},
				{ "scan_speed", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_SPEED).value},
				{ "scan_sensitivity", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSITIVITY).value },

				{ "rfid_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RFID_MODE).value },

				{ "card_length", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CARD_ID_LENGTH).value},
				{ "card_id_address", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CARD_ID_ADDRESS).value},
				{ "card_password", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CARD_PASSWORD).value},

				{ "pass_without_fingers", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_PASS_WITHOUT_FINGERS).value },

				{ "crack_count", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CRACK_COUNT).value},
				{ "crack_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CRACK_TIMEOUT).value},
				{ "tamper_on", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TAMPER_ON).value},

				{ "wiegand_out_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND_OUT_MODE).value},
				{ "bypass_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BYPASS_MODE).value},

				{ "wiegand_byte_order", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND_BYTE_ORDER).value},

				{ "relay_out_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_TIMEOUT).value},

				{ "relay_out_trigger_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_TRIGGER_MODE).value},
				{ "relay_out_block_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_BLOCK_FROM_HOST).value},
				{ "relay_out_inversion", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_INVERT).value},

				{ "sensor", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_INPUT_MODE).value},

				{ "sensor_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BUTTON_RELAY_TIMEOUT).value},

				{ "sensor_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_MODE).value},
				{ "sensor_relay_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_RELAY_MODE).value},
				{ "sensor_wtc", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_WTC).value},
				{ "sensor_crack_door_on", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_CRACK_DOOR_ON).value}
			};
		}

		/// <summary>
		/// Controller's hook for this model; returns exactly what the static version builds.
		/// </summary>
		internal override Dictionary<string, object> GetUpdateParamsDictionaryNative(List<DSDK_SYS_PARAMETER> sysParams)
		{
			return GetUpdateParamsDictionary(sysParams);
		}

		/// <summary>
		/// List.Find scan matching the key cast to uint against each entry's id; when ids repeat,
		/// the first entry found is the one returned.
		/// </summary>
		private static DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams,
			SystemParametersKeys id)
		{
			return sysParams.Find(
				delegate(DSDK_SYS_PARAMETER x)
				{
					return x.id == (uint)id;
				});
		}

		/// <summary>
		/// Merges host settings into the device list. Each setting becomes a parameter, and an
		/// entry of currentParams is replaced in place only when its value differs. The method
		/// returns the caller's own list if anything changed. If nothing changed, it sends a system
		/// message and returns null, which tells the caller there is nothing to write.
		/// </summary>
		protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
		{
			bool dataChanged = false;
			List<DSDK_SYS_PARAMETER> NewParameters = new List<DSDK_SYS_PARAMETER> 
			{
				new DSDK_SYS_PARAMETER
				{
					// Settings are read as Int32 and cast to uint unchecked, so -1 becomes
					// 4294967295. Only card_password is parsed with long.Parse before the cast:
					// values up to 4294967295 come through whole, while larger ones keep their low
					// 32 bits, e.g. 4294967297 becomes 1.
					id = (int)SystemParametersKeys.SYS_KEY_IDENT_TYPE,
					value = (uint)ItvParams.GetParamAsInt32("acs_mode")
				},
				
				new DSDK_SYS_PARAMETER 
				{
					id = (int)SystemParametersKeys.SYS_KEY_DIRECTION, 
					value = (uint)ItvParams.GetParamAsInt32("direction")
				},

				new DSDK_SYS_PARAMETER 
				{
					id = (int)SystemParametersKeys.SYS_KEY_SCAN_TYPE, 
					value = (uint)ItvParams.GetParamAsInt32("scan_type")
				},

				new DSDK_SYS_PARAMETER 
				{
					id = (int)SystemParametersKeys.SYS_KEY_SCAN_FAR, 
					value = (uint)ItvParams.GetParamAsInt32("scan_far")
				},

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SCAN_FINGER_ROTATE, 
                    value = (uint)ItvParams.GetParamAsInt32("scan_finger_rotate")
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SCAN_SPEED, 
                    value = (uint)ItvParams.GetParamAsInt32("scan_speed")
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SENSITIVITY, 
                    value = (uint)ItvParams.GetParamAsInt32("scan_sensitivity")
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_RFID_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("rfid_mode")
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_CARD_ID_LENGTH, 
                    value = (uint)ItvParams.GetParamAsInt32("card_length")
                },
				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_CARD_ID_ADDRESS, 
                    value = (uint)ItvParams.GetParamAsInt32("card_id_address")
                },
				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_CARD_PASSWORD, 
                    value = (uint)ItvParams.GetParamAs("card_password", long.Parse)
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_PASS_WITHOUT_FINGERS, 
                    value = (uint)ItvParams.GetParamAsInt32("pass_without_fingers")
                },

				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_CRACK_COUNT, 
                    value = (uint)ItvParams.GetParamAsInt32("crack_count")
                },
				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_CRACK_TIMEOUT, 
                    value = (uint)ItvParams.GetParamAsInt32("crack_timeout")
                },
				new DSDK_SYS_PARAMETER 
                {
                    id = (int)SystemParametersKeys.SYS_KEY_TAMPER_ON, 
                    value = (uint)ItvParams.GetParamAsInt32("tamper_on")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_WIEGAND_OUT_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("wiegand_out_mode")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_BYPASS_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("bypass_mode")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_WIEGAND_BYTE_ORDER, 
                    value = (uint)ItvParams.GetParamAsInt32("wiegand_byte_order")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_RELAY_OUT_TIMEOUT, 
                    value = (uint)ItvParams.GetParamAsInt32("relay_out_timeout")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_RELAY_OUT_TRIGGER_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("relay_out_trigger_mode")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_RELAY_OUT_BLOCK_FROM_HOST, 
                    value = (uint)ItvParams.GetParamAsInt32("relay_out_block_mode")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_RELAY_OUT_INVERT, 
                    value = (uint)ItvParams.GetParamAsInt32("relay_out_inversion")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_INPUT_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_BUTTON_RELAY_TIMEOUT, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor_timeout")
                },

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SENSOR_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor_mode")
                },
				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SENSOR_RELAY_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor_relay_mode")
                },
				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SENSOR_WTC, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor_wtc")
                },
				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_SENSOR_CRACK_DOOR_ON, 
                    value = (uint)ItvParams.GetParamAsInt32("sensor_crack_door_on")
                }
			};

			// Each of the 28 ids must already be in currentParams; otherwise FindIndex returns -1
			// and the indexer throws ArgumentOutOfRangeException.
			foreach (DSDK_SYS_PARAMETER parameter in NewParameters)
			{
				int ParameterIndex = currentParams.FindIndex(p => p.id == parameter.id);
				// Values are compared one by one, e.g. direction 1 against device value 0 replaces
				// the entry and marks the list changed, while equal values leave it untouched.
				if (currentParams[ParameterIndex].value != parameter.value)
				{
					currentParams[ParameterIndex] = parameter;
					dataChanged = true;
				}
			}

			// Every built value matched the device, so the message is sent instead of returning an
			// unchanged list.
			if (!dataChanged)
			{
				SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
				return null;
			}

			return currentParams;
		}

		/// <summary>
		/// Reads IO.out.count, then for each index i the five IO.*.i settings, into one event
		/// record per index. A count of zero or less gives an empty list.
		/// </summary>
		protected override List<DSDK_IO_EVENT> getIoEventNative()
		{
			List<DSDK_IO_EVENT> p = new List<DSDK_IO_EVENT>();

			int nCount = ItvParams.GetParamAsInt32("IO.out.count");
			for (Int32 i = 0; i < nCount; i++)
			{
				DSDK_IO_EVENT ioe = new DSDK_IO_EVENT();
				// Values are cast to ushort unchecked and keep only their low 16 bits, e.g. 65537
				// becomes 1.
				ioe.event_code = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.event.{0}", i));
				ioe.out_code = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.out.{0}", i));
				ioe.period = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.delay.{0}", i));
				ioe.count = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.count.{0}", i));
				// start_value comes from IO.active_lvl.i; setIoEvents writes it back under the
				// same name.
				ioe.start_value = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.active_lvl.{0}", i));

				p.Add(ioe);
			}

			return p;
		}

		/// <summary>
		/// Writes events back in the layout getIoEventNative reads. Entries whose event_code or
		/// out_code is zero are skipped, and the remaining ones get consecutive indexes: (4,2),
		/// (4,0), (6,1) are stored at 0 and 1, with every count set to 2. With a null list, nothing
		/// is added at all.
		/// </summary>
		protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
		{
			int validIndex = 0;
			if (ioEventList != null)
			{
				foreach (DSDK_IO_EVENT ioe in ioEventList)
				{
					if (ioe.event_code != 0 && ioe.out_code != 0)
					{
						// Dictionary.Add throws ArgumentException if a name is already present, so
						// paramList must come in without these IO.* entries.
						paramList.Add(string.Format("IO.event.{0}", validIndex), ioe.event_code);
						paramList.Add(string.Format("IO.out.{0}", validIndex), ioe.out_code);
						paramList.Add(string.Format("IO.delay.{0}", validIndex), ioe.period);
						paramList.Add(string.Format("IO.count.{0}", validIndex), ioe.count);
						paramList.Add(string.Format("IO.active_lvl.{0}", validIndex), ioe.start_value);

						validIndex++;
					}
				}

				// All five .count names get the same number of kept events; only IO.out.count is
				// read back by getIoEventNative.
				paramList.Add("IO.event.count", validIndex);
				paramList.Add("IO.out.count", validIndex);
				paramList.Add("IO.delay.count", validIndex);
				paramList.Add("IO.count.count", validIndex);
				paramList.Add("IO.active_lvl.count", validIndex);
			}
		}

	}
}
