/*
 * Holds the settings for a read of the audit trail. GetParams renders them as a run of XML
 * parameter elements with no enclosing element.
 */
using System.Security;
using System.Text;

namespace Salto.Run.Types
{
	internal class InAuditTrail
	{
		private const string TAG_SHOW_DOOR_AS = "ShowDoorIDAs";
		private const string TAG_SHOW_USER_AS = "ShowUserIDAs";
		private const string TAG_FILTER_EXPRESSION = "FilterExpression";

		internal string FilterExpression { get; set; }
		internal UserIDAs ShowUserIDAs { get; set; }
		internal DoorIDAs ShowDoorIDAs { get; set; }
		internal int MaxCount { get; set; }

		/// <summary>
		/// A new query asks for 32 entries, with doors and users shown by name.
		/// </summary>
		internal InAuditTrail()
		{
			MaxCount = 32;
			ShowDoorIDAs = DoorIDAs.DoorName;
			ShowUserIDAs = UserIDAs.UserName;
		}

		internal string GetParams()
		{
			StringBuilder p = new StringBuilder();
			p.AppendFormat("<{0}>{1}</{0}>", "MaxCount", MaxCount);
			p.AppendFormat("<{0}>{1}</{0}>", TAG_SHOW_DOOR_AS, (int)ShowDoorIDAs);
			p.AppendFormat("<{0}>{1}</{0}>", TAG_SHOW_USER_AS, (int)ShowUserIDAs);
			// The filter element is left out when the expression is null or empty. Otherwise its
			// text is escaped, so characters such as < and & stay valid XML.
			if (!string.IsNullOrEmpty(FilterExpression))
			{
				p.AppendFormat("<{0}>{1}</{0}>", TAG_FILTER_EXPRESSION, SecurityElement.Escape(FilterExpression));
			}
			return p.ToString();
		}
	}
}
