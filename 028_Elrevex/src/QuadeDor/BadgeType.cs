using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Tree node with no Elrevex link, status or commands of its own.
    /// </summary>
    class BadgeType : LNLTreeBase
    {
        internal BadgeType(Msg prms) : base(prms)
        {
        }
    }
}
