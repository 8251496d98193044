/*
 * Request with Pno 100 that writes an identifier's rules: the identifier record (1), the person id
 * (2) and a nested record (3). buildParam3 builds that record from the rules, PIN, validity period
 * and lift floors.
 */
using System;
using System.Collections.Generic;
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteIdentifierRules : BaseCommandCall
	{
		readonly identifier_t _id;
		readonly uint _personId;
		readonly List<shrlink_t> _acRules;
		readonly string _pin1;

		readonly List<uint> _liftAccessFloors;
		readonly uint _liftDefaultFloor;
		readonly DateTime? _validStart;
		readonly DateTime? _validEnd;

		internal WriteIdentifierRules(identifier_t id,uint personId, List<shrlink_t> acRules, string pin1,
			List<uint> liftAccessFloors, uint liftDefaultFloor, DateTime? validStart, DateTime? validEnd)
		{
			_id = id;
			_personId = personId;
			_acRules = acRules;
			_pin1 = pin1;
			_liftAccessFloors = liftAccessFloors;
			_liftDefaultFloor = liftDefaultFloor;
			_validStart = validStart;
			_validEnd = validEnd;
		}

		override protected uint Pno { get { return 100; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.Add(1, _id.ToUslRecord());
			ret.param.AddUint(2, _personId);
			ret.param.Add(3, buildParam3());

			return ret;
		}

		/// <summary>
		/// Sub-field 1, the array of shrlink_t records, is always present, even when empty. PIN
		/// (4), start (2) and end (3) appear only when set, and Utils clamps both times to the
		/// epoch or later.
		/// </summary>
		private UslRecord buildParam3()
		{
			UslArray acRules = new UslArray((uint)UildType.RECORD_ELEM);

			foreach (var rules in _acRules)
			{
				acRules.Add(rules.ToUslRecord());
			}

			UslRecord ret = new UslRecord();
			ret.Add(1, acRules);

			if (!String.IsNullOrEmpty(_pin1)) ret.Add(4, new UslString(_pin1));
			if (_validStart.HasValue) ret.AddUint(2, Utils.ConvertDtToTimestamp(_validStart.Value));
			if (_validEnd.HasValue) ret.AddUint(3, Utils.ConvertDtToTimestamp(_validEnd.Value));
			// Floors (8) and the default floor (9) are sent only together; with no floors the
			// default floor is dropped. A null floor or rule list throws NullReferenceException.
			if (_liftAccessFloors.Count > 0)
			{
				UslArray floors = new UslArray((uint)UildType.UINT);
				for (int i = 0; i < _liftAccessFloors.Count; ++i) floors.Add(new UslUint(_liftAccessFloors[i]));
				ret.Add(8, floors);
				ret.Add(9, new UslUint(_liftDefaultFloor));
			}

			return ret;
		}
	}
}
