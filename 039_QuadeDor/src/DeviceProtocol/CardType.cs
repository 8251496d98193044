/*
 * Card format codes; a cast yields the number assigned to the member, not a number read from its
 * name.
 */
namespace QuadeDor.DeviceProtocol
{
    internal enum CardType
    {
        w26     = 24,
        w34     = 32,
        w58     = 56,
        w58dec  = 57,
    }
}
