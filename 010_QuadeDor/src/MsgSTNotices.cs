/*
 * KEEP_ALIVE here is "1", unlike SysMsgObjIdNotice.KEEP_ALIVE, which is "7".
 */
namespace QuadeDor
{
    internal static class MsgSTNotices
    {
        public const string KEEP_ALIVE = "1";
    }
}
