/*
 * Holds two reaction names, each string identical to its constant's name.
 */
namespace QuadeDor.Notices
{
    internal static class Reacts
    {
        internal const string GET_CFG = "GET_CFG";
        internal const string READ_USERS = "READ_USERS";
    }
}
