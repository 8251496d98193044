/*
 * Time and value pair encoded by ToRecord as record fields 1 and 2.
 */
namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	class shpoint_t
	{
		internal uint Time { get; set; }
		internal uint Val { get; set; }

		internal UslRecord ToRecord()
		{
			UslRecord ret = new UslRecord();
			ret.AddUint(1, Time);
			ret.AddUint(2, Val);
			return ret;
		}
	}
}
