/*
 * Holds one dataset row as a map from field name to text. Parse fills it from a Row element's
 * children, and GetParams writes one child element per field.
 */
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;


namespace Salto.Run.Types
{
	public class SaltoRow
	{
		public const string TAG_ROW = "Row";

		private Dictionary<string, string> _dict = new Dictionary<string,string>();
		public Dictionary<string, string> Fields { get { return _dict; } }

		public bool IsEmptry { get { return _dict.Count == 0; } }

		public string GetParams()
		{
			StringBuilder p = new StringBuilder();
			foreach (var field in _dict)
			{
				// Field names are used unescaped as element names, while values are escaped.
				p.AppendFormat("<{0}>{1}</{0}>", field.Key, SecurityElement.Escape(field.Value));
			}
			return p.ToString();
		}

		public void Parse(XmlNode node)
		{
			_dict.Clear();
			foreach (XmlNode n in node)
			{
				// A repeated child name overwrites the earlier value: children A=1 then A=2 leave
				// A=2.
				if (_dict.ContainsKey(n.Name))
				{
					_dict[n.Name] = n.InnerText;
				}
				else
				{
					_dict.Add(n.Name, n.InnerText);
				}
			}
		}
	}
}
