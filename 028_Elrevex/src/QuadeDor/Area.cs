using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Tree node with no Elrevex link, status or commands of its own.
    /// </summary>
    class Area : LNLTreeBase
    {
        internal Area(Msg prms) : base(prms) { }
    }
}
