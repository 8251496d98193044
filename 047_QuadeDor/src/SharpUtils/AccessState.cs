/*
 * Result of an access check: AccessAllowed is 0, followed by nine other states numbered 1 to 9.
 */
namespace SharpUtils
{
    enum AccessState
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
