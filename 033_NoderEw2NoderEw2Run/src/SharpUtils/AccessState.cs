/*
 * Access decision outcomes: AccessAllowed is zero and the nine denial reasons follow as 1 through
 * 9.
 */
namespace SharpUtils {
	internal enum AccessState {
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
	}

}
