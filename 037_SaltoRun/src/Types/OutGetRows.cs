/*
 * Describes a Dataset.GetRows request for a block of rows. GetParams serializes it into XML
 * parameter elements: the entity name, the row limit and, when set, the row to start from.
 */
using System.Security;
using System.Text;


namespace Salto.Run.Types
{
	public class OutGetRows
	{
		public const string TAG_ENTITY_NAME = "DBEntityName";
		public const string TAG_MAX_ROW = "MaxRows";
		public const string TAG_STARTED_FROM_ROW = "StartingFromRow";

        public const int MAX_COUNT = 1024;
		public const string CMD_GET_ROW = "Dataset.GetRows";
		public const string CMD_DATASET_ENCODERS = "Dataset_encoders";

		private string _dbEntityName = null;
		public string DbEntityName { get { return _dbEntityName; } set { _dbEntityName = value; } }

		private int _maxRow;
		public int MaxRow { get { return _maxRow; } set { _maxRow = value; } }

		private SaltoRow _startedFromRow = new SaltoRow();
		public SaltoRow StartedFromRow { get { return _startedFromRow; } set { _startedFromRow = value; } }

		public string GetParams()
		{
			StringBuilder p = new StringBuilder();
			p.AppendFormat("<{0}>{1}</{0}>", TAG_ENTITY_NAME, SecurityElement.Escape(_dbEntityName));
			p.AppendFormat("<{0}>{1}</{0}>", TAG_MAX_ROW, _maxRow);
			// The starting row is emitted only when it holds fields, and its fields become child
			// elements of StartingFromRow. A freshly constructed row therefore sends no starting
			// point.
			if (!_startedFromRow.IsEmptry)
			{
				p.AppendFormat("<{0}>{1}</{0}>", TAG_STARTED_FROM_ROW, _startedFromRow.GetParams());
			}
			return p.ToString();
		}
	}
}
