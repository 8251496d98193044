/*
 * Encodes MainSched as field 1 and HdSched as field 2, each an array of shpoint_t records in list
 * order. An empty list still adds an empty array, and a null list throws NullReferenceException.
 */
using System.Collections.Generic;

namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	class shrules_t
	{
		internal List<shpoint_t> MainSched { get; set; }
		internal List<shpoint_t> HdSched { get; set; }

		internal UslRecord ToUslRecord()
		{
			UslRecord ret = new UslRecord();

			addListAsRecord(MainSched, ret, 1);
			addListAsRecord(HdSched, ret, 2);

			return ret;
		}

		private void addListAsRecord(List<shpoint_t> sched, UslRecord record, uint paramIdx)
		{
			UslArray arr = new UslArray((uint)UildType.RECORD_ELEM);

			sched.ForEach(s => arr.Add(s.ToRecord()));

			record.Add(paramIdx, arr);
		}
	}
}
