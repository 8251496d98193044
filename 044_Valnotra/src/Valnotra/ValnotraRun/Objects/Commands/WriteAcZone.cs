/*
 * Request with Pno 120 sending the zone (1), the border as an array of apsi_t records (2) and the
 * flags (3).
 */
using System.Collections.Generic;
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteAcZone : BaseCommandCall
	{
		readonly uint _zone;
		readonly List<apsi_t> _border;
		readonly uint _flags;

		internal WriteAcZone(uint zone, List<apsi_t> border, uint flags)
		{
			_zone = zone;
			_border = border;
			_flags = flags;
		}

		override protected uint Pno { get { return 120; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _zone);
			ret.param.Add(2, buildParam2());
			ret.param.AddUint(3, _flags);

			return ret;
		}

		private UslArray buildParam2()
		{
			UslArray result = new UslArray((uint)UildType.RECORD_ELEM); //UslArray for [in] border - array of objects where each item is UslRecord

			// Each apsi_t becomes a record in list order; an empty list sends an empty array, and
			// a null list throws NullReferenceException here.
			_border.ForEach(b =>
			{
				result.Add(b.ToRecord());
			});

			return result;
		}
	}

}
