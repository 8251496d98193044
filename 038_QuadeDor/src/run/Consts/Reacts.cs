/*
 * Action names that Root's message handler matches against incoming messages.
 */
using SharpUtils;

namespace QuadeDor.run.Consts
{
    internal class Reacts
    {
        internal const string SEND_SPR = "SEND_SPR";
        internal const string SET_ACCESS = "SET_ACCESS";
    }
}
