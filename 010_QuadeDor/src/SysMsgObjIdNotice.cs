/*
 * Notice identifiers held as decimal digit strings, so matching them means comparing strings, not
 * numbers.
 */
namespace QuadeDor
{
    internal static class SysMsgObjIdNotice
    {
        public const string CONTROLLER_VOLTAGE_LEVEL = "1";
        public const string SENSOR_LINE_CHECK = "2";
        public const string FENCE_AND_DRY_CONTACT = "3";
        public const string COMM_ISSUES_WITH_MAIN_CONTROLLER = "4";
        public const string TAMPER_SENSOR = "5";
        public const string WEATHER_MODE = "6";
        public const string KEEP_ALIVE = "7";
        public const string REQUEST_FOR_ACTIVE_MESSAGES = "9";
    }
}
