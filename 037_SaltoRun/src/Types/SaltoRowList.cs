/*
 * Collects dataset rows. Parser reads them from a RowList node, and GetParams writes them back
 * inside RowList with each row wrapped in a Row element.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Salto.Run.Types
{
	public class SaltoRowList
	{
		public const string TAG_ROW_LIST = "RowList";
		
		private List<SaltoRow> _rows = new List<SaltoRow>();
		public List<SaltoRow> Rows { get { return _rows; } }

		/// <summary>
		/// An empty list still produces an empty RowList element.
		/// </summary>
		public string GetParams()
		{
			StringBuilder p = new StringBuilder();
			p.AppendFormat("<{0}>", TAG_ROW_LIST);
			foreach (SaltoRow r in _rows)
			{
				p.AppendFormat("<{0}>{1}</{0}>", SaltoRow.TAG_ROW, r.GetParams());
			}
			p.AppendFormat("</{0}>", TAG_ROW_LIST);
			return p.ToString();
		}

		public void Parser(XmlNode node)
		{
			// Parsing replaces the current rows, and children not named Row are ignored.
			_rows.Clear();
			foreach (XmlNode n in node.ChildNodes)
			{
				if (n.Name == SaltoRow.TAG_ROW)
				{
					SaltoRow row = new SaltoRow();
					row.Parse(n);
					_rows.Add(row);
				}
			}
        }
	}
}
