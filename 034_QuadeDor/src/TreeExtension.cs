/*
 * Adds SendMsg to tree nodes. It addresses a message from the node's own type and id with the
 * given action, adds param0 and param1 only when they are non-empty, and posts it through
 * TreeBase.SendMessage.
 */
using ITV.Misc;

using SharpUtils;

namespace QuadeDor
{
    static class TreeExtension
    {
        internal static void SendMsg(this TreeBase tb, string action, string param0 = "", string param1 = "")
        {
            var msg = new Msg(tb.CoreType, tb.CoreId, action);

            if (!string.IsNullOrEmpty(param0))
            {
                msg.SetParam("param0", param0);
            }
            if (!string.IsNullOrEmpty(param1))
            {
                msg.SetParam("param1", param1);
            }

            TreeBase.SendMessage(msg);
        }
    }
}
