using System;
using System.Collections;
using System.Windows.Forms;

namespace RALVAVAN.ColumnSorter.WebBrowser{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ListViewColumnSorter : IComparer {
		/// <summary>
		/// Specifies the column to be sorted
		/// </summary>
		private int ColumnToSort;
		/// <summary>
		/// Specifies the order in which to sort (i.e. 'Ascending').
		/// </summary>
        /// default sorting order is descending
		private SortOrder OrderOfSort;
		/// <summary>
		/// Case insensitive comparer object
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;

		/// <summary>
		/// Class constructor.  Initializes various elements
		/// </summary>
		public ListViewColumnSorter() {
			// Initialize the column to '0'
			ColumnToSort = 0;

			// Initialize the sort order to 'descending'
            OrderOfSort =SortOrder.Descending;
			
			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(Object x, Object y) {
			// The comparison is negated for Descending, which is the constructor's default, and
			// forced to 0 for SortOrder.None.
			int compareResult = 0;
			
			// Each item needs a sub-item at ColumnToSort, or the indexer throws.
			ListViewItem listviewX = (ListViewItem) x;
			ListViewItem listviewY = (ListViewItem) y;

            // Columns 1 and 3 hold dates, column 5 holds "N KB" sizes, and all others compare as
            // case-insensitive text.
            switch (ColumnToSort)
            {
                case 1:
                case 3:
                    // An empty cell is smaller than any date, and two empty cells are equal.
                    if (listviewX.SubItems[ColumnToSort].Text == "" || listviewX.SubItems[ColumnToSort].Text == null)
                    { compareResult = (listviewY.SubItems[ColumnToSort].Text == "" || listviewY.SubItems[ColumnToSort].Text == null) ? 0 : -1; }
                    else if (listviewY.SubItems[ColumnToSort].Text == "" || listviewY.SubItems[ColumnToSort].Text == null)
                    { compareResult = 1; }
                    else
                    {
                        // Convert.ToDateTime parses with the current culture, which matches the
                        // short date strings the list is filled with. Text that does not parse
                        // throws.
                        DateTime X1 = Convert.ToDateTime(listviewX.SubItems[ColumnToSort].Text);
                        DateTime Y1 = Convert.ToDateTime(listviewY.SubItems[ColumnToSort].Text);
                        compareResult = DateTime.Compare(X1, Y1);
                    }
                    break;
                case 5:
                    if (listviewX.SubItems[ColumnToSort].Text == "" || listviewX.SubItems[ColumnToSort].Text == null)
                    { compareResult = (listviewY.SubItems[ColumnToSort].Text == "" || listviewY.SubItems[ColumnToSort].Text == null) ? 0 : -1; }
                    else if (listviewY.SubItems[ColumnToSort].Text == "" || listviewY.SubItems[ColumnToSort].Text == null)
                    { compareResult = 1; }
                    else
                    {
                        // "12 KB" becomes 12.0, and any case of "kb" is stripped before parsing.
                        double X1 = Convert.ToDouble(listviewX.SubItems[ColumnToSort].Text.ToLower().Replace("kb", "").Trim());
                        double Y1 = Convert.ToDouble(listviewY.SubItems[ColumnToSort].Text.ToLower().Replace("kb", "").Trim());
                        compareResult = X1.CompareTo(Y1);
                    }
                    break;
                default:
                    // Compare the two items
                    compareResult = 
                        ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text,
                    listviewY.SubItems[ColumnToSort].Text);
                    break;
            }

			
			// Calculate correct return value based on object comparison
			if (OrderOfSort == SortOrder.Ascending) {
				// Ascending sort is selected, return normal result of compare operation
				return compareResult;
			} else if (OrderOfSort == SortOrder.Descending) {
				// Descending sort is selected, return negative result of compare operation
				return (-compareResult);
			} else {
				// Return '0' to indicate they are equal
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
		/// </summary>
		public int SortColumn {
			set {
				ColumnToSort = value;
			}
			get {
				return ColumnToSort;
			}
		}

		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
		/// </summary>
		public SortOrder Order {
			set {
				OrderOfSort = value;
			}
			get {
				return OrderOfSort;
			}
		}
		
	}
}
