/*
 * Holds a single reaction name, whose value is its own name.
 */
namespace QuadeDor
{
    internal static class Reacts
    {
        internal const string PROCESS_ALARM = "PROCESS_ALARM";
    }
}
