/*
 * Lists outcomes of an access check; values are implicit, so AccessAllowed is 0 and the enum's
 * default.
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
