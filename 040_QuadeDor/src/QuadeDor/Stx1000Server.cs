/*
 * Root node of the tree: on init it hands the time zone, access level, account, department and
 * holiday sections to the config parser, and it passes every later message to the parser's dynamic
 * handler.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
	class Stx1000Server : TreeBase
	{
		internal Stx1000Server(string id, CreateChildDelegate creator)
			: base(id, creator, true, false)
		{
		}

		protected override void onInit(Msg message)
		{
			base.onInit(message);
			SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
		}

		protected override void onMessage(Msg message)
		{
			SprParser.Get().OnDynamic(message, MessageSender);
		}
	}
}
