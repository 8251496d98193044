/*
 * Enumerates ten access-check results; AccessAllowed is first, so it is the zero default.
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
        Antipassback
    }
}
