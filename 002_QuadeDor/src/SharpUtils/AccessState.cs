/*
 * Outcomes of an access check: AccessAllowed is fixed at zero and the other values count up from
 * one.
 */
namespace SharpUtils
{
    enum AccessState
    {
        AccessAllowed = 0,
        UserBlocked,
        DateHasNotCome,
        CardExpired,
        WrongAccessPoint,
        WrongTimezone,
        NeverLevel,
        WrongLevel,
        NotActive,
        Antipassback
    };
}
