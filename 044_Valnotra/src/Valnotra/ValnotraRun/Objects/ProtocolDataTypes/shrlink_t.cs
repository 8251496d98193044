/*
 * Encodes AcpLocation as field 1 and the two side schedules as a two-entry uint array in field 2,
 * with the first side before the second.
 */
namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	class shrlink_t
	{
		internal uint AcpLocation { get; set; }
		internal uint SharedScheduleFirstSide { get; set; }
		internal uint SharedScheduleSecondSide { get; set; }

		internal UslRecord ToUslRecord()
		{
			UslRecord ret = new UslRecord();
			ret.AddUint(1, AcpLocation);

			UslArray schedules = new UslArray((uint)UildType.UINT);
			schedules.Add(new UslUint { Value = SharedScheduleFirstSide });
			schedules.Add(new UslUint { Value = SharedScheduleSecondSide });

			ret.Add(2, schedules);
			return ret;
		}
	}
}
