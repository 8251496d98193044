/*
 * Maps a BS4 device's system parameter list to and from named host settings, and its I/O event
 * table to and from indexed IO.* settings. GetUpdateParamsDictionary reads the device list into a
 * dictionary of 25 names. getCfgNative goes the other way: it builds one parameter per name from
 * ItvParams and merges changed values into the device's current list, using the same names and
 * keys. getIoEventNative reads IO.* settings into event records, and setIoEvents writes records
 * back as a gap-free, counted IO.* set that getIoEventNative can read again.
 */
using static TorlaRel.DeviceSDK;
using ITV.Misc;
using System;
using System.Collections.Generic;
using static TorlaRel.BS4Params;

namespace QuadeDor
{
	/// <summary>
	/// Контроллер BioStation
	/// </summary>
	class BS4 : Controller
	{
		/// <summary>
		/// Hands the message straight to Controller and adds nothing to its setup.
		/// </summary>
		public BS4(Msg prms) : base(prms)
		{
		  
		}

		/// <summary>
		/// Builds the name-to-value map with one id lookup per setting, reading .value straight off
		/// each lookup result; being static, it needs no controller instance.
		/// </summary>
		internal static Dictionary<string, object> GetUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> sysParams)
		{
			// The collection initializer calls Dictionary.Add, so a name repeated in this list
			// would throw ArgumentException when the map is built.
			return new Dictionary<string, object>
			{
				{ "acs_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_TYPE).value },
				{ "system_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_IDENT_MODE).value },
				{ "scan_type", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_TYPE).value },

				{ "scan_far", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_FAR).value},

				{ "scan_finger_rotate", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_FINGER_ROTATE).value},
				{ "scan_speed", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SCAN_SPEED).value},

				{ "crack_count", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CRACK_COUNT).value},
				{ "crack_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_CRACK_TIMEOUT).value},
				{ "tamper_on", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_TAMPER_ON).value},

				{ "port_2_device", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_PORT_2_DEVICE).value},

				{ "wiegand_out_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND_OUT_MODE).value},

				{ "wiegand_in_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_WIEGAND_IN_MODE).value},
				{ "bypass_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BYPASS_MODE).value},

				{ "relay_out", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT).value},
				{ "relay_out_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_TIMEOUT).value},

				{ "relay_out_trigger_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_TRIGGER_MODE).value},
				{ "relay_out_block_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_RELAY_OUT_BLOCK_FROM_HOST).value},

				{ "button_relay_input", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BUTTON_RELAY_INPUT).value},
				{ "button_relay", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BUTTON_RELAY).value},

				{ "button_relay_timeout", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_BUTTON_RELAY_TIMEOUT).value},


				{ "pass_sensor", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR).value},
				{ "pass_sensor_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_MODE).value},
				{ "pass_sensor_relay_mode", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_RELAY_MODE).value},
				{ "pass_sensor_wtc", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_WTC).value},
				{ "pass_sensor_crack_door_on", GetSysParameterByID(sysParams, SystemParametersKeys.SYS_KEY_SENSOR_CRACK_DOOR_ON).value}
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
		/// Linear search with List.Find that compares each entry's id with the key cast to uint;
		/// when ids repeat, the earliest entry wins.
		/// </summary>
		private static DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams,
			SystemParametersKeys id)
		{
			return sysParams.Find(
				delegate(DSDK_SYS_PARAMETER x)
				{
					return x.id == (uint) id;
				});
		}

		/// <summary>
		/// Merges host settings into the device list: each setting read from ItvParams becomes a
		/// parameter, and only entries whose value differs replace the matching entry of
		/// currentParams in place. Returns that same list when anything changed. When every value
		/// already matches, it sends a system message and returns null, so null means there is
		/// nothing to write.
		/// </summary>
		protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
		{
			bool dataChanged = false;
			List<DSDK_SYS_PARAMETER> NewParameters = new List<DSDK_SYS_PARAMETER> 
			{
				new DSDK_SYS_PARAMETER
				{
					// Each Int32 setting is cast to uint unchecked, so a negative value wraps,
					// e.g. -1 becomes 4294967295.
					id = (int)SystemParametersKeys.SYS_KEY_IDENT_TYPE,
					value = (uint)ItvParams.GetParamAsInt32("acs_mode")
				},
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_IDENT_MODE, 
					value = (uint)ItvParams.GetParamAsInt32("system_mode")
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
					id = (int)SystemParametersKeys.SYS_KEY_PORT_2_DEVICE, 
					value = (uint)ItvParams.GetParamAsInt32("port_2_device")
				},

                new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_WIEGAND_OUT_MODE, 
                    value = (uint)ItvParams.GetParamAsInt32("wiegand_out_mode")
                },

                
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_WIEGAND_IN_MODE, 
					value = (uint)ItvParams.GetParamAsInt32("wiegand_in_mode")
				},

				new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_BYPASS_MODE,
                    value = (uint)ItvParams.GetParamAsInt32("bypass_mode")
                },

				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_RELAY_OUT, 
					value = (uint)ItvParams.GetParamAsInt32("relay_out")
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
                    id = (int)SystemParametersKeys.SYS_KEY_BUTTON_RELAY_INPUT, 
                    value = (uint)ItvParams.GetParamAsInt32("button_relay_input")
                },
                new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_BUTTON_RELAY, 
                    value = (uint)ItvParams.GetParamAsInt32("button_relay")
                },

                new DSDK_SYS_PARAMETER
                {
                    id = (int)SystemParametersKeys.SYS_KEY_BUTTON_RELAY_TIMEOUT, 
                    value = (uint)ItvParams.GetParamAsInt32("button_relay_timeout")
                },

                new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_SENSOR, 
					value = (uint)ItvParams.GetParamAsInt32("pass_sensor")
				},
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_SENSOR_MODE, 
					value = (uint)ItvParams.GetParamAsInt32("pass_sensor_mode")
				},
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_SENSOR_RELAY_MODE, 
					value = (uint)ItvParams.GetParamAsInt32("pass_sensor_relay_mode")
				},
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_SENSOR_WTC, 
					value = (uint)ItvParams.GetParamAsInt32("pass_sensor_wtc")
				},
				new DSDK_SYS_PARAMETER
				{
					id = (int)SystemParametersKeys.SYS_KEY_SENSOR_CRACK_DOOR_ON, 
					value = (uint)ItvParams.GetParamAsInt32("pass_sensor_crack_door_on")
				}
			};

			// Every id built above must already exist in currentParams: a missing id makes
			// FindIndex return -1, and the indexer then throws ArgumentOutOfRangeException.
			foreach (DSDK_SYS_PARAMETER parameter in NewParameters)
			{
				int ParameterIndex = currentParams.FindIndex(p => p.id == parameter.id);
				// Only a real difference counts, e.g. acs_mode 2 against device value 1 replaces
				// the entry and sets dataChanged, while 1 against 1 leaves it alone.
				if (currentParams[ParameterIndex].value != parameter.value)
				{
					currentParams[ParameterIndex] = parameter;
					dataChanged = true;
				}
			}

			// No entry differed, so the unchanged list is not handed back.
			if (!dataChanged)
			{
				SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
				return null;
			}

			return currentParams;
		}

		/// <summary>
		/// Rebuilds the event list from indexed settings. IO.out.count gives the number of events,
		/// and index i reads IO.event.i, IO.out.i, IO.delay.i and IO.count.i into event_code,
		/// out_code, period and count. A count of zero or less yields an empty list.
		/// </summary>
		protected override List<DSDK_IO_EVENT> getIoEventNative()
		{
			List<DSDK_IO_EVENT> p = new List<DSDK_IO_EVENT>();

			int nCount = ItvParams.GetParamAsInt32("IO.out.count");
			for (Int32 i = 0; i < nCount; i++)
			{
				DSDK_IO_EVENT ioe = new DSDK_IO_EVENT();
				// Each value is cast to ushort unchecked, keeping its low 16 bits, e.g. 70000
				// becomes 4464.
				ioe.event_code = (ushort) ItvParams.GetParamAsInt32(string.Format("IO.event.{0}", i));
				ioe.out_code = (ushort) ItvParams.GetParamAsInt32(string.Format("IO.out.{0}", i));
				ioe.period = (ushort) ItvParams.GetParamAsInt32(string.Format("IO.delay.{0}", i));
				ioe.count = (ushort) ItvParams.GetParamAsInt32(string.Format("IO.count.{0}", i));

				p.Add(ioe);
			}

			return p;
		}

		/// <summary>
		/// Writes events back as settings in the layout getIoEventNative reads. Entries with a zero
		/// event_code or out_code are dropped, and the rest are renumbered without gaps: events
		/// (5,3), (0,2), (7,1) become IO.event.0=5 and IO.event.1=7, with every count set to 2. A
		/// null list writes nothing, not even the counts.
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
						// Dictionary.Add throws on an existing key, so paramList must not already
						// hold any of these IO.* names.
						paramList.Add(string.Format("IO.event.{0}", validIndex), ioe.event_code);
						paramList.Add(string.Format("IO.out.{0}", validIndex), ioe.out_code);
						paramList.Add(string.Format("IO.delay.{0}", validIndex), ioe.period);
						paramList.Add(string.Format("IO.count.{0}", validIndex), ioe.count);

						validIndex++;
					}
				}

				// The same count goes under all four .count names, though getIoEventNative reads
				// only IO.out.count.
				paramList.Add("IO.event.count", validIndex);
				paramList.Add("IO.out.count", validIndex);
				paramList.Add("IO.delay.count", validIndex);
				paramList.Add("IO.count.count", validIndex);
			}
		}

	}
}
