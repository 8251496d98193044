/*
 * Short notice tokens of two or three capital letters, each equal to its constant name.
 */
namespace QuadeDor
{
    internal static class MsgNotices
    {
        public const string FE = "FE";
        public const string IN = "IN";
        public const string MSG = "MSG";
        public const string DIS = "DIS";
        public const string ENA = "ENA";
        public const string ST = "ST";
    }
}
