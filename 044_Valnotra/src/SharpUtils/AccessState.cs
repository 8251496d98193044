/*
 * Declares ten named access outcomes, numbered 0 for AccessAllowed through 9 for Antipassback.
 */
namespace SharpUtils
{
    internal enum AccessState
    {
        AccessAllowed,
        UserBlocked,
        DateHasNotCome,
        CardExpired,
        WrongAccessPoint,
        WrongTimezone,
        NeverLevel,
        WrongLevel,
        NotActive,
        Antipassback,
    }
}
