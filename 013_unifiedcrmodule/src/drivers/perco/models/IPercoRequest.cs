/*
 * A Perco command carries its command byte and request payload, and parses reply bytes into a T.
 */
namespace unifiedcr.module.drivers.perco.models;
public interface IPercoRequest<out T>
{

    byte Command { get; }
    Memory<byte> GetData();
    T GetResponse(Memory<byte> data);
}
