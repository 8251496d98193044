using ITV.Misc;

namespace QuadeDor.Objects
{
    /// <summary>
    /// Adds no behaviour of its own; everything comes from the SymelorAPITreeBase base bound to
    /// DBObjects.Substat.
    /// </summary>
    internal class Substat : SymelorAPITreeBase<DBObjects.Substat>
    {
        internal Substat(Msg prms) : base(prms)
        {
        }

    }
}
