using System.Collections;
using System.Windows.Forms;

namespace getTemplatesList.Forms
{
    /// <summary>
    /// Orders ListView items by the text of one column's sub-items, reversed for Descending.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private readonly int column;
        private readonly SortOrder order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
            return order == SortOrder.Descending ? -result : result;
        }
    }
}
