/*
 * Defines event names as string constants; FAIL carries the value ERROR.
 */
namespace dralaria.brivirio.module.consts;

internal static class CommonEvents
{
    public const string SYS_MSG = "SYS_INFO";
    public const string VERIFICATION_REQUEST = "VERIFICATION_REQUEST";
    public const string FAIL = "ERROR";
}
