/*
 * Stores a table of SyncParam rows under fixed column names and compares tables by content,
 * ignoring row order.
 */
using System.Collections.Generic;
using System.Linq;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    internal class SyncTable
    {
        private string[] _columns;
        private List<List<SyncParam>> _rows;

        public SyncTable(params string[] columns)
        {
            _columns = columns.ToArray();
            _rows = new List<List<SyncParam>>();
        }

        /// <summary>
        /// Each row gets exactly one cell per column: extra values are dropped and missing ones are
        /// filled with empty Simple params. With columns (a, b, c), AddRow(x) stores [x, "", ""].
        /// </summary>
        public void AddRow(params SyncParam[] values)
        {
            List<SyncParam> row = new List<SyncParam>(_columns.Length);
            for (int i = 0; i < _columns.Length; i++)
            {
                if (i < values.Length)
                    row.Add(values[i]);
                else
                    row.Add(new SyncParam(string.Empty, Synchronization.SyncParam.Types.Simple));
            }
            _rows.Add(row);
        }

        public int ColumnsCount
        {
            get { return _columns.Length; }
        }

        public string GetColumnName(int number)
        {
            return _columns[number];
        }

        public int RowsCount
        {
            get { return _rows.Count; }
        }

        public List<SyncParam> GetRecord(int index)
        {
            return _rows[index];
        }

        public override bool Equals(object obj)
        {
            SyncTable syncTable = obj as SyncTable;
            if (syncTable == null)
                return false;
            if (ReferenceEquals(this, syncTable))
                return true;

            // Column names must match in order, but rows may come in any order.
            if (!_columns.SequenceEqual(syncTable._columns))
                return false;
            if (_rows.Count != syncTable._rows.Count)
                return false;
            if (_rows.Count == 0)
                return true;

            // Copies are sorted so the stored row order stays untouched. After sorting, equal
            // tables line up row for row, and cells are compared with SyncParam.Equals.
            List<List<SyncParam>> rows1 = new List<List<SyncParam>>(_rows);
            List<List<SyncParam>> rows2 = new List<List<SyncParam>>(syncTable._rows);
            rows1.Sort(compare);
            rows2.Sort(compare);

            for (int i = 0; i < rows1.Count; i++)
            {
                if (!rows1[i].SequenceEqual(rows2[i]))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode(); ;
        }

        private int compare(List<SyncParam> list1, List<SyncParam> list2)
        {
            int result = 0;
            // Compares rows cell by cell on their string forms until one differs; the comparison
            // runs in the loop's increment part. For example, ["1","b"] against ["1","a"] is
            // decided at the second cell. Rows of equal-column tables have the same length because
            // AddRow pads them to the column count.
            for (int i = 0; i < list1.Count && result == 0; result = string.Compare(list1[i].ToString(), list2[i].ToString()), i++) ;
            return result;
        }
    }
}
