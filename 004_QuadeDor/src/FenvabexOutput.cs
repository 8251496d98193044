using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Output point; all of its behaviour comes from FenvabexIO.
    /// </summary>
    class FenvabexOutput : FenvabexIO
    {
        internal FenvabexOutput(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }
    }
}
