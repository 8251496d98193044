using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Input point; all of its behaviour comes from FenvabexIO.
    /// </summary>
    class FenvabexInput : FenvabexIO
    {
        internal FenvabexInput(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }
    }
}
