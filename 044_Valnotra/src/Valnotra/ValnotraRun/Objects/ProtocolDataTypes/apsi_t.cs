/*
 * Pairs AcpLocation and Side; ToRecord writes them as record fields 1 and 2.
 */
namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	class apsi_t
	{
		internal uint AcpLocation { get; set; }
		internal uint Side { get; set; }

		internal UslRecord ToRecord()
		{
			UslRecord ret = new UslRecord();
			ret.AddUint(1, AcpLocation);
			ret.AddUint(2, Side);
			return ret;
		}
	}
}
