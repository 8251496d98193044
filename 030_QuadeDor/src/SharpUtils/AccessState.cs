/*
 * Enumerates access results: zero means access allowed, and 1 to 9 each name a distinct refusal
 * reason.
 */
using Thrift;

namespace SharpUtils
{
    /// <summary>
    /// Причина отказа доступа
    /// </summary>
    #pragma warning disable CS1591
    internal enum AccessState
    {
        /// <summary>
        /// Zero is the default value, so an unset AccessState reads as allowed.
        /// </summary>
        AccessAllowed = 0,
        UserBlocked = 1,
        DateHasNotCome = 2,
        CardExpired = 3,
        WrongAccessPoint = 4,
        WrongTimezone = 5,
        NeverLevel = 6,
        WrongLevel = 7,
        NotActive = 8,
        Antipassback = 9
    }


}
