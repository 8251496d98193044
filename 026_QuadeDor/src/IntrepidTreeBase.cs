/*
 * Common base for the tree objects, adding helpers that build and send messages addressed with
 * this object's CoreType and CoreId.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    abstract class IntrepidTreeBase : TreeBase
    {
        internal IntrepidTreeBase(string id, CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
        }

        internal IntrepidTreeBase(Msg prms) : base(prms) { }

        internal void SendSysMessage(string message)
        {
            // The text is wrapped as param0 of a SYSTEM_MESSAGE.
            TreeBase.SendMessage(new Msg(CoreType, CoreId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", message)));
        }

        internal void SendCommonMessage(Msg message)
        {
            SendMessage(message);
        }

        protected void sendMessage(string action, string param0 = "")
        {
            var message = new Msg(CoreType, CoreId, action);
            // param0 is left out when it is null or empty.
            if (!string.IsNullOrEmpty(param0))
            {
                message.SetParam("param0", param0);
            }
            
            SendMessage(message);
        }

        /// <summary>
        /// Empty, so releasing does nothing at this level.
        /// </summary>
        public override void Release()
        {
        }
    }
}
