/*
 * Access check outcomes with explicit values 0 to 9; an unset AccessState defaults to
 * AccessAllowed.
 */
namespace SharpUtils
{
    enum AccessState
    {
        AccessAllowed = 0,
        UserBlocked = 1,
        DateHasNotCome = 2,
        CardExpired = 3,
        WrongAccessPoint = 4,
        WrongTimezone = 5,
        NeverLevel = 6,
        WrongLevel = 7,
        NotActive = 8,
        Antipassback = 9,
    }
}
