/*
 * Results of an access check; zero means access is allowed, and every other member names a reason
 * for denial.
 */
namespace SharpUtils
{
    internal enum AccessState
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
        Antipassback,
    }
}
