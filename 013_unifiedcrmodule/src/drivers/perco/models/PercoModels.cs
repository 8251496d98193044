/*
 * Builds request frames and parses reply frames for three reader commands. Each request struct
 * builds its frame once in its constructor through Data, and GetData returns that frame for
 * sending. GetResponse checks a minimum reply length and then reads fields at fixed offsets into a
 * response struct.
 */
using System.Numerics;
using System.Text;
using dralaria.lib.crc;

namespace unifiedcr.module.drivers.perco.models;

/// <summary>
/// Frame layout: command byte, 4-byte total length, payload, 2-byte CRC; an empty payload gives a
/// 7-byte frame.
/// </summary>
internal record struct Data
{
    internal Memory<byte> ResultData;
    public Data(byte command, byte[] internalData)
    {
        var bytes = new byte[internalData.Length + 7];

        var crc = new Crc(CrcAlgorithms.ParseExtract);
        
        bytes[0] = command;
        // Total length, payload and CRC included, in machine byte order; for an empty payload it
        // is 7.
        BitConverter.GetBytes(internalData.Length + 7).CopyTo(bytes, 1);
        internalData.CopyTo(bytes, 5);
        // The CRC covers every byte but the last two, which then receive it.
        var value = crc.ComputeHash( bytes[0..^2].ToArray());
        value.CopyTo(bytes, bytes.Length - 2);
        
        ResultData = bytes;
    }
}

public record struct VersionRequest: IPercoRequest<VersionResponse>
{
    public const byte COMMAND = 0x35;
    internal Data InternalData;
    public VersionRequest()
    {
        InternalData = new Data(COMMAND, []);
    }

    public byte Command => COMMAND;

    public readonly Memory<byte> GetData() => InternalData.ResultData;

    public VersionResponse GetResponse(Memory<byte> data)
    {
        // Replies shorter than 10 bytes are rejected before indexing.
        if (data.Length < 10)
            throw new ArgumentException("Data is wrong", nameof(data));

        return new VersionResponse()
        {
            Version = data.Span[6]
        };
    }
}

public record struct UidRequest: IPercoRequest<UidResponse>
{
    public const byte COMMAND = 5;
    internal Data InternalData;
    public UidRequest()
    {
        InternalData = new Data(COMMAND, []);
    }

    public byte Command => COMMAND;

    public readonly Memory<byte> GetData() => InternalData.ResultData;

    public UidResponse GetResponse(Memory<byte> data)
    {
        if (data.Length < 10)
            throw new ArgumentException("Data is wrong", nameof(data));

        return new UidResponse()
        {
            Result = data.Span[5],
            Uid = correctUid(data[6..^2])
        };
    }

    /// <summary>
    /// Reads the bytes as an unsigned little-endian number and writes it back, which drops
    /// high-order zero bytes: 12 34 00 00 becomes 12 34.
    /// </summary>
    private Memory<byte> correctUid(Memory<byte> sourceUid)
    {
        var bi = new BigInteger(sourceUid.ToArray(), true);
        return new Memory<byte>(bi.ToByteArray(true));
    }
}

public record struct CardInfoRequest: IPercoRequest<CardInfoResponse>
{
    public const byte COMMAND = 1;
    internal Data InternalData;
    
    public CardInfoRequest()
    {
        InternalData = new Data(COMMAND, []);
    }

    public byte Command => COMMAND;

    public readonly Memory<byte> GetData() => InternalData.ResultData;

    public CardInfoResponse GetResponse(Memory<byte> data)
    {
        // A reply of at least 25 bytes is needed to reach the fixed fields up to byte 22.
        if (data.Length < 25)
            throw new ArgumentException("Data is wrong", nameof(data));

        // UID length comes from byte 8, so a size reaching past the data makes the slice throw;
        // LevelMaster is bytes 20 and 21 in machine byte order.
        return new CardInfoResponse()
        {
            Result = data.Span[5],
            IsCardExisted = data.Span[6]==1,
            CardType = data.Span[7],
            Size = data.Span[8],
            Uid = data[9..(9+data.Span[8])].ToArray(),
            MasterType =  data.Span[19],
            LevelMaster = BitConverter.ToUInt16(data.ToArray(), 20),
            SecurityLevel = data.Span[22],
        };
    }
}
