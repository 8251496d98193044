using System;
using System.Windows.Forms;

namespace QuadeDor.GUI
{
    /// <summary>
    /// Extension for WinForms.ListView-class
    /// </summary>
    public static class ListViewExtensions
    {
        /// <summary>Sort by clicked column.</summary>
        /// <param name="listView">
        /// Extended ListView, existing as a class-heir of WinForms.ListView-class
        /// </param>
        /// <param name="sorter">
        /// Sorter, responsible for current sorting configuration. If it is necessary, change it by 'columnIndex'
        /// </param>
        /// <param name="columnIndex"></param>
        internal static void ChangeSortByColumnIndex(this ListView listView, CustomListViewSorter sorter, int columnIndex)
        {
            // Clicking a new column always starts ascending; clicking the same column again flips
            // the order.
            if (sorter.SortingColumnIndex != columnIndex)
            {
                sorter.SortingColumnIndex = columnIndex;
                sorter.SortingOrder = SortOrder.Ascending;
            }
            else
            {
                // From None this goes to Descending.
                sorter.SortingOrder = sorter.SortingOrder == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending;
            }

            // resort items
            listView.Sort();
        }
    }
}
