/*
 * Message actions and one parameter key. Root handles INITS_PASSED and FIND_DEVICES, and reads the
 * child's SourceId from ID_CHILD.
 */
namespace QuadeDor.run.Consts
{
    class Reacts
    {

        internal const string SEND_CONFIG = "SEND_CONFIG";
        internal const string READ_CONFIG = "READ_CONFIG";
        internal const string INITS_PASSED = "INITS_PASSED";
        internal const string ID_CHILD = "ID_CHILD";
        internal const string HANDLE_ALARM = "HANDLE_ALARM";
        internal const string CHECK_INITS = "CHECK_INITS";
        internal const string FIND_DEVICES = "FIND_DEVICES";
    }
}
