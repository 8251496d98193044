/*
 * Enumerates the outcomes of an access decision: one allowed state and nine refusal reasons.
 */
namespace SharpUtils
{
    internal enum AccessState
    {
        /// <summary>
        /// Zero means access is granted.
        /// </summary>
        AccessAllowed = 0x00,
        UserBlocked = 0x01,
        DateHasNotCome = 0x02,
        CardExpired = 0x03,
        WrongAccessPoint = 0x04,
        WrongTimezone = 0x05,
        NeverLevel = 0x06,
        WrongLevel = 0x07,
        NotActive = 0x08,
        Antipassback = 0x09
    }
}
