/*
 * Root of the driver tree: on init it loads time zones, access levels, accounts, departments and
 * holidays into the shared SprParser, and it passes every incoming message to the base handler and
 * then to SprParser.OnDynamic. Release releases each child before itself.
 */
using ITV.Misc;
using SharpUtils;
using SharpHandlers;

namespace QuadeDor
{
    internal class MorphoRoot : TreeBase
    {
        internal SprParser SPR { get { return SprParser.Get(); } }

        internal MorphoRoot(string id, CreateChildDelegate creator) : base(id, creator, false, true) { }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            SPR.ParseSPRConfig(message,"time_zones","access_levels","accounts","departments","holidays");
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);
            SPR.OnDynamic(message, MessageSender);
        }

        public override void Release()
        {
            // Each child is cast to IntellectMessageHandler, so every child must derive from it.
            FindAllChildren<TreeBase>().ForEach(c => { ((IntellectMessageHandler)c).Release(); });
            base.Release();
        }
    }
}
