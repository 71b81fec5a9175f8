using System.Collections;
using System.Windows.Forms;

namespace ZapDreamBox
{
    /// <summary>
    /// Compares two ListView items by the text of column SortColumn, in Order; None keeps them as
    /// they are.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            var result = string.Compare(((ListViewItem)x).SubItems[SortColumn].Text, ((ListViewItem)y).SubItems[SortColumn].Text);
            if (Order == SortOrder.Descending)
            {
                return -result;
            }
            return Order == SortOrder.Ascending ? result : 0;
        }
    }
}
