/*
 * Single-letter status codes, each value equal to its constant name.
 */
namespace QuadeDor
{
    internal static class MsgStatus
    {
        public const string N = "N";
        public const string A = "A";
        public const string F = "F";
    }
}
