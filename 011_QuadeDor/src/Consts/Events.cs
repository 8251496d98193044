/*
 * Event names passed as the first argument of SendMessage; Root sends SYS_INFO for progress and
 * ERROR for failures, and each value equals its field name.
 */
namespace QuadeDor.Consts
{
    public static class Events
    {
        #region Constants

        public const string SYS_INFO = "SYS_INFO";
        public const string ERROR = "ERROR";
        public const string ALARM = "ALARM";
        public const string TAMPER = "TAMPER";
        public const string FAULT = "FAULT";
        public const string CONTROL = "CONTROL";
        public const string CONNECTED = "CONNECTED";
        public const string DISCONNECTED = "DISCONNECTED";
        #endregion
    }
}
