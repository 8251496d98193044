/*
 * Maps a raw byte array to each JPN_1_x record through JPNConverter. The destination type the
 * caller asks for picks the matching Convert overload, for example Map<JPN_1_4>(bytes).
 */
using AutoMapper;
using unifiedcr.module.drivers.pcsc.models;

namespace unifiedcr.module.drivers.pcsc.map;

public class PcscProfile : Profile
{
    public PcscProfile()
    {
        CreateMap<byte[], JPN_1_1>().ConvertUsing<JPNConverter>();

        CreateMap<byte[], JPN_1_2>().ConvertUsing<JPNConverter>();

        CreateMap<byte[], JPN_1_3>().ConvertUsing<JPNConverter>();

        CreateMap<byte[], JPN_1_4>().ConvertUsing<JPNConverter>();

        CreateMap<byte[], JPN_1_5>().ConvertUsing<JPNConverter>();

        CreateMap<byte[], JPN_1_6>().ConvertUsing<JPNConverter>();
    }
}
