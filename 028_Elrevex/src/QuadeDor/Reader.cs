/*
 * Tracks one access-control reader as a device child, turning numbered device events and numeric
 * status masks into sets of named state strings and turning incoming command actions into SDK
 * method calls. Event subtypes flip individual flags in a copy of _currentStates, and the result
 * is passed to CompareAndSendNewStates. Status masks are decoded through the ReaderStates bits and
 * the _statesDescrs name table. getDeviceID runs during configuration and also stores the reader's
 * default access mode, which the MODE_DEF command uses later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    class Reader : DeviceChildGeneric<CfgObjects.LNLReader>
    {
        /// <summary>
        /// Stays 0 until getDeviceID has read the configuration object, so MODE_DEF sends 0 if a
        /// command arrives before that.
        /// </summary>
        int _defaultAccessMode = 0;        // Режим доступа предопределённый для этого считывателя

        /// <summary>
        /// All setup is left to the base class, which receives the construction message unchanged.
        /// </summary>
        internal Reader(ITV.Misc.Msg prms) : base(prms)
        { }
        
        /// <summary>
        /// Обработка событий (по маске) и сохранение флагов в _currentStates
        /// </summary>
        /// <param name="eventSubType">Назначение возникшего события</param>
        internal override void preProcessEvent(Int64 eventSubType)
        {
            // Works on a copy so that _currentStates keeps the old set, and
            // CompareAndSendNewStates can still compare against it.
            HashSet<String> newStates = new HashSet<string>(_currentStates);
            // Read before the switch changes anything, so the mode is decided by the state as it
            // was before this event.
            bool offline = newStates.Contains("OFFLINE");           // Под управлением ли "оффлайновый" либо "обычный" режим
            switch (eventSubType)
            {
                case 554:       // Дверь принудительно открыта
                    newStates.Add("DOOR_OPENED"); break;
                case 555:     // Дверь закрыта
                    newStates.Remove("DOOR_OPENED"); break;
                case 8:     // Input Activity
                    newStates.Add("FORCED"); break;
                case 9:     // Input Normal
                    newStates.Remove("FORCED"); break;
                case 10:    // Held Open
                    newStates.Add("HELD"); break;
                case 11:    // Close Normal
                    newStates.Remove("HELD"); break;
                case 18:    // Enclosure Activity
                    newStates.Add("CNTTAMPER"); break;
                case 19:    // Enclosure Normal
                    newStates.Remove("CNTTAMPER"); break;
                case 20:    // AC Fail
                    newStates.Add("PWR_FAIL"); break;
                case 21:    // AC Normal
                    newStates.Remove("PWR_FAIL"); break;
                // Unlisted subtypes leave the state untouched and send nothing.
                default: return;
            }
            // In offline mode ONLINE is not rebalanced, and DOOR_OPENED never survives, even right
            // after subtype 554 adds it.
            if (offline)    // Если "оффлайновый" режим, то удаляем "DOOR_OPENED" в любом случае
                newStates.Remove("DOOR_OPENED");
            else { // Если "обычный" режим, то управляем флагом "ONLINE" исходя из прочих флагов
                // Example: {ONLINE} plus subtype 20 gives {ONLINE, PWR_FAIL}, which has 2 entries,
                // so ONLINE is dropped and {PWR_FAIL} remains. Subtype 21 then empties the set,
                // and ONLINE is added back. A set with exactly one entry is left as it is.
                if (newStates.Count == 0)
                    newStates.Add("ONLINE");
                else if (newStates.Count > 1)
                    newStates.Remove("ONLINE");
            }
            // The name passed here labels the caller for CompareAndSendNewStates.
            CompareAndSendNewStates(newStates.ToList(), "preProcessEvent");
        }

        /// <summary>Определение readerID считывателя</summary>
        protected override int getDeviceID(CfgObjects.LNLReader cfgObject)
        {
            // Side effect: the configured access mode is cached here for the MODE_DEF command.
            _defaultAccessMode = cfgObject.AccessMode;
            return cfgObject.ReaderID;
        }
        /// <summary>Определение подустройства считывателя (для считывателей всегда 0)</summary>
        protected override int getSubDeviceID(CfgObjects.LNLReader cfgObject)
        {
            return 0;
        }
        /// <summary>Наименование объекта ElrevexSDK, относящегося к считывателям</summary>
        protected override String elrevexTypeName { get { return "LNL_Reader"; } }
        /// <summary>Определение "человеко-понятных" состояний включенных в данный флаг, и их наименований</summary>
        static readonly private Dictionary<ReaderStates, string> _statesDescrs = new Dictionary<ReaderStates, string>()
        {
            { ReaderStates.ONLINE,				"ONLINE"				},
			{ ReaderStates.MISMATCH,			"MISMATCH"				},
			{ ReaderStates.CNTTAMPER,			"CNTTAMPER"				},
			{ ReaderStates.PWR_FAIL,			"PWR_FAIL"				},
			{ ReaderStates.TAMPER,				"TAMPER"				},
			{ ReaderStates.FORCED,				"FORCED"				},
			{ ReaderStates.HELD,				"HELD"					},
			{ ReaderStates.AUX,					"AUX"					},
			{ ReaderStates.AUX2,				"AUX2"					},
			{ ReaderStates.AUX3,				"AUX3"					},
			{ ReaderStates.BIO_VERIFY,			"BIO_VERIFY"			},
			{ ReaderStates.DC_GND_FLT,			"DC_GND_FLT"			},
			{ ReaderStates.DC_SHRT_FLT,			"DC_SHRT_FLT"			},
			{ ReaderStates.DC_OPEN_FLT,			"DC_OPEN_FLT"			},
			{ ReaderStates.DC_GEN_FLT,			"DC_GEN_FLT"			},
			{ ReaderStates.RX_GND_FLT,			"RX_GND_FLT"			},
			{ ReaderStates.RX_SHRT_FLT,			"RX_SHRT_FLT"			},
			{ ReaderStates.RX_OPEN_FLT,			"RX_OPEN_FLT"			},
			{ ReaderStates.RX_GEN_FLT,			"RX_GEN_FLT"			},
			{ ReaderStates.FIRST_CARD_UNLOCK,	"FIRST_CARD_UNLOCK"		},
			{ ReaderStates.EXTENDED_HELD_MODE,	"EXTENDED_HELD_MODE"	},
			{ ReaderStates.CIPHER_MODE,			"CIPHER_MODE"			},
			{ ReaderStates.LOW_BATTERY,			"LOW_BATTERY"			},
			{ ReaderStates.MOTOR_STALLED,		"MOTOR_STALLED"			},
			{ ReaderStates.READHEAD_OFFLINE,	"READHEAD_OFFLINE"		},
			{ ReaderStates.MRDT_OFFLINE,		"MRDT_OFFLINE"			},
			{ ReaderStates.DC_OFFLINE,			"DC_OFFLINE"			},
        };
        /// <summary>Вспомогательное перечисление известных флагов состояния считывателя</summary>
        [Flags]
        internal enum ReaderStates : Int64
        {
            /// <summary>
            /// Each member is a single distinct bit, so any combination can be cast from the raw
            /// status and tested with HasFlag. Bits above DC_OFFLINE have no member and no name.
            /// </summary>
            ONLINE =				0x1, 	    //  |00000001|
			MISMATCH =				0x2, 	    //	|00000010|
			CNTTAMPER =				0x4, 	    //	|00000100|
			PWR_FAIL =				0x8, 	    //	|00001000|
			TAMPER =				0x10, 		//	|00010000|
			FORCED =				0x20, 		//  |00100000|
			HELD = 				    0x40, 		//	|01000000|
			AUX =				    0x80, 		//	|10000000|
			AUX2 =				    0x100,		//	|00000001|00000000|
			AUX3 =				    0x200, 		//	|00000010|00000000|
			BIO_VERIFY =			0x400, 		//	|00000100|00000000|
			DC_GND_FLT =			0x800, 		//	|00001000|00000000|
			DC_SHRT_FLT =			0x1000, 	//	|00010000|00000000|
			DC_OPEN_FLT =			0x2000,		//	|00100000|00000000|
			DC_GEN_FLT =			0x4000, 	//	|01000000|00000000|
			RX_GND_FLT =			0x8000, 	//	|10000000|00000000|
			RX_SHRT_FLT =			0x10000, 	//	|00000001|00000000|00000000|
			RX_OPEN_FLT =			0x20000, 	//	|00000010|00000000|00000000|
			RX_GEN_FLT =			0x40000, 	//	|00000100|00000000|00000000|
			FIRST_CARD_UNLOCK =		0x80000, 	//	|00001000|00000000|00000000|
			EXTENDED_HELD_MODE =	0x100000, 	//	|00010000|00000000|00000000|
			CIPHER_MODE =			0x200000, 	//	|00100000|00000000|00000000|
			LOW_BATTERY =			0x400000, 	//	|01000000|00000000|00000000|
			MOTOR_STALLED =			0x800000, 	//	|10000000|00000000|00000000|
			READHEAD_OFFLINE =		0x1000000, 	//	|00000001|00000000|00000000|00000000|
			MRDT_OFFLINE =			0x2000000, 	//	|00000010|00000000|00000000|00000000|
			DC_OFFLINE =			0x4000000, 	//	|00000100|00000000|00000000|00000000|
        }
        /// <summary>
        /// Определение "человеко-понятных" состояний включенных в данный флаг, и их наименований
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        protected override IEnumerable<String> getStatesByStatus(Int64? status)
        {
            // A null status skips decoding and ends up as just ["OFFLINE"].
            List<String> result = new List<string>();
            if(status.HasValue)
            { 
                // Bits with no matching dictionary key are ignored by the query below.
                ReaderStates statesFlags = (ReaderStates)status.Value;
                result.AddRange(from s in _statesDescrs
                                where statesFlags.HasFlag(s.Key)
                                select s.Value);
            }
            // OFFLINE is added whenever bit 0x1 is clear. For example, status 0x8 gives
            // ["PWR_FAIL", "OFFLINE"].
            if(!result.Contains("ONLINE"))
                result.Add("OFFLINE");
            // Example: status 0x9 first yields ONLINE and PWR_FAIL, and ONLINE is then dropped,
            // leaving ["PWR_FAIL"]. ONLINE is reported only when it is the sole state.
            if(result.Contains("ONLINE") && result.Count > 1)
                result.Remove("ONLINE");
            return result;
        }
        /// <summary>Обработка команд</summary>
        /// <param name="message">ITv.Msg</param>
        protected override void onMessage(ITV.Misc.Msg message)
        {
            // Actions not listed here are ignored without any reply.
            switch (message.Action)
            {
                case "OPEN_DOOR":
                    executeMethod("OpenDoor", null); break;
                case "MODE_LOCK":
                    // Each MODE_* action passes the matching AccessModes value as an int in an
                    // anonymous object with a Mode property.
                    executeMethod("SetMode", new { Mode = (int)AccessModes.LOCK }); break;
                case "MODE_CARD":
                    executeMethod("SetMode", new { Mode = (int)AccessModes.CARD }); break;
                case "MODE_POC":
                    executeMethod("SetMode", new { Mode = (int)AccessModes.POC }); break;
                case "MODE_PAC":
                    executeMethod("SetMode", new { Mode = (int)AccessModes.PAC }); break;
                case "MODE_UNLOCK":
                    executeMethod("SetMode", new { Mode = (int)AccessModes.UNLOCK }); break;
                case "MODE_FAC":
                    executeMethod("SetMode", new { Mode = (int)AccessModes.FAC }); break;
                case "MODE_DEF":
                    // Uses the mode cached from configuration rather than a fixed AccessModes
                    // member.
                    executeMethod("SetMode", new { Mode = _defaultAccessMode }); break;
                case "GET_STATUS":
                    // Only GET_STATUS calls RefreshStates here; no other action re-reads the
                    // state.
                    RefreshStates(); break;
            }
        }
        /// <summary>
        /// Identifies the reader to the device by its panel's ElrevexID plus its own;
        /// GetParent&lt;Panel&gt;() must resolve, or the property access fails.
        /// </summary>
        protected override object getControlPropValueMap()
        {
            // The anonymous object's property names boardID and readerID are the keys handed back
            // to the base class.
            return new
            {
                boardID = GetParent<Panel>().ElrevexID,
                readerID = ElrevexID
            };
        }
    }
}
