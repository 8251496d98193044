using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeDor.GUI
{
    /// <summary>Simple base-class, that provides comparing between to objects and already implements ultra-comparing logic to support of sorting.</summary>
    internal abstract class CustomListViewSorter : IComparer
    {
        /// <summary>
        /// Fallback used for columns that have no delegate of their own.
        /// </summary>
        protected readonly CaseInsensitiveComparer defaultStringComparer;

        protected CustomListViewSorter()
        {
            this.SortingColumnIndex = 0;
            this.SortingOrder = SortOrder.Ascending;
            this.defaultStringComparer = new CaseInsensitiveComparer();
        }

        /// <summary>Current sorting order</summary>
        internal SortOrder SortingOrder { get; set; }

        /// <summary>Current sorting column. Interpretation of Tag derivered classes</summary>
        internal int SortingColumnIndex { get; set; }
        /// <summary>
        /// Must return less than, equal to or greater than zero as in IComparer, with SortingOrder
        /// applied.
        /// </summary>
        public abstract int Compare(object x, object y);
    }

    /// <summary>
    /// Class, providing comparing between to objects
    /// </summary>
    internal sealed class TextListViewSorter : CustomListViewSorter
    {
        /// <summary>
        /// Delegate typedef for comparing of two string objects
        /// </summary>
        /// <param name="left">Left string</param>
        /// <param name="right">Right string</param>
        internal delegate int CompareDelegate(string left, string right);

        /// <summary>Comparers delegates by columns</summary>
        private readonly IReadOnlyDictionary<int, CompareDelegate> _comparisonDelegatesSync;

        /// <summary>
        /// The dictionary is held, not copied; later changes by the caller affect sorting.
        /// </summary>
        internal TextListViewSorter(Dictionary<int, CompareDelegate> comparersSync)
        {
            this._comparisonDelegatesSync = comparersSync;
        }

        #region IListViewItemComparer Members

        public override int Compare(object x, object y)
        {
            var lvi1 = x as ListViewItem;
            var lvi2 = y as ListViewItem;
            // Objects that are not ListViewItem compare equal.
            if (lvi1 == null || lvi2 == null)
                return 0;

            CompareDelegate fn;
            if (!this._comparisonDelegatesSync.TryGetValue(this.SortingColumnIndex, out fn))
            {
                // CaseInsensitiveComparer.Compare fits CompareDelegate through method group
                // conversion.
                fn = this.defaultStringComparer.Compare;
            }

            // Throws ArgumentOutOfRangeException if an item has fewer sub-items than the column
            // index; that happens outside the try.
            var s1 = lvi1.SubItems[this.SortingColumnIndex].Text;
            var s2 = lvi2.SubItems[this.SortingColumnIndex].Text;

            // Two blank cells compare equal whatever the delegate would say.
            if (string.IsNullOrWhiteSpace(s1) && string.IsNullOrWhiteSpace(s2))
                return 0;

            try
            {
                var resultOfComparison = fn(s1, s2);

                switch (this.SortingOrder)
                {
                    case SortOrder.Ascending:
                        return resultOfComparison;
                    case SortOrder.Descending:
                        // For ascending 3, descending gives -3. int.MinValue would stay negative
                        // after negation.
                        return -resultOfComparison;
                    default:
                        return 0;
                }
            }
            catch
            {
                // Any delegate failure makes the pair equal so a bad cell cannot abort
                // ListView.Sort.
                return 0;
            }
        }
        #endregion
    }
}
