/*
 * Contract for an outgoing message that has a command byte, a length and a serialized form of type
 * T.
 */
namespace QuadeDor
{
    internal interface ISerializable<T>
    {
        byte Command { get; }
        int Lenght { get; }
        T Serialize();
    }
}
