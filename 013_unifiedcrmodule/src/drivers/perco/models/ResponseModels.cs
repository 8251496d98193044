/*
 * Value types holding the fields the request parsers read out of reader replies.
 */
namespace unifiedcr.module.drivers.perco.models;

public record struct VersionResponse(byte Version, string Type);

public record struct UidResponse(Memory<byte> Uid, byte Result)
{
};
/// <summary>
/// Uid holds Size bytes taken from the reply.
/// </summary>
public record struct CardInfoResponse(
    byte Result,
    bool IsCardExisted,
    byte CardType,
    int Size,
    Memory<byte> Uid,
    byte MasterType,
    ushort LevelMaster,
    byte SecurityLevel)
{
    
};
