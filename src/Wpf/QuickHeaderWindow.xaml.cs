/*
 * Lets a user find a header cell in the open Excel workbooks and jump to it. A scan runs on a
 * worker task through CollectHeaders and walks the chosen scope: the current selection's table or
 * region, the active workbook, or every non-add-in workbook. It reads the first row of each table
 * and used range and records each non-blank cell once per workbook, sheet and address. The results
 * are sorted by header text into an observable collection whose default view filters on the search
 * box, and the selection is kept on a visible row. Enter, double-click or Go activates the entry's
 * workbook and sheet, selects the cell and closes the window, while scanning and navigation
 * release the Excel objects they keep in locals through Marshal.ReleaseComObject.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace getTemplatesList.Wpf
{
    public partial class QuickHeaderWindow : System.Windows.Window
    {
        /// <summary>
        /// Backing store for the list. It is refilled on each scan and is displayed only through
        /// _headersView.
        /// </summary>
        private readonly ObservableCollection<HeaderEntry> _headers = new ObservableCollection<HeaderEntry>();
        /// <summary>
        /// Default view of _headers, shared with HeadersList, so the filtered items and
        /// SelectedItem that code reads are the same ones the user sees.
        /// </summary>
        private readonly ICollectionView _headersView;
        /// <summary>
        /// Excel application taken from the add-in when the window loads. It is null until then,
        /// and a scan or navigation returns early while it is null.
        /// </summary>
        private Microsoft.Office.Interop.Excel._Application _excelApp;
        /// <summary>
        /// Set for the duration of RefreshHeadersAsync. It blocks a second overlapping scan and
        /// disables the inputs.
        /// </summary>
        private bool _isLoading;

        public QuickHeaderWindow()
        {
            InitializeComponent();

            // Binding the list to the default view rather than to _headers makes FilterHeaders
            // apply to what is shown and lets GetFilteredHeaders read the same visible set.
            _headersView = CollectionViewSource.GetDefaultView(_headers);
            _headersView.Filter = FilterHeaders;
            HeadersList.ItemsSource = _headersView;
            HeadersList.SelectionChanged += HeadersList_SelectionChanged;

            StatusText.Text = "Ready";
            CountText.Text = "0 headers";
            // With _isLoading false and nothing selected, this leaves everything enabled except
            // Go.
            UpdateUiEnabledState();
        }

        private void HeadersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Go is enabled only while a row is selected, so the enabled state is recomputed on
            // every selection change.
            UpdateUiEnabledState();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The add-in instance or its application may be missing. Either gives null, and
                // the window then closes with an error.
                _excelApp = AddinModule.CurrentInstance?.ExcelApp;

                if (_excelApp == null)
                {
                    MessageBox.Show(this, "Unable to access Excel instance.", "Quick Header",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    Close();
                    return;
                }

                // The first scan uses whatever scope the combo box starts with.
                await RefreshHeadersAsync();
            }
            catch (Exception ex)
            {
                // Any failure during the first load shows the message and closes the window.
                MessageBox.Show(this, ex.Message, "Quick Header", MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
            }
        }

        private async void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // RefreshHeadersAsync ignores the click while a scan is already running.
            await RefreshHeadersAsync();
        }

        private async void ScopeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the window has loaded are ignored, because
            // Window_Loaded performs the first scan instead.
            if (!IsLoaded)
                return;

            await RefreshHeadersAsync();
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Re-runs FilterHeaders over every entry, then moves the selection onto a visible row
            // so Enter and Go still have a target, then updates the shown count.
            _headersView.Refresh();
            EnsureSelectionAfterFilter();
            UpdateCount();
        }

        private void SearchBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // When the filter leaves exactly one match, Enter jumps straight to it; otherwise
                // it uses the selected row. Handled is set only when navigation was attempted, so
                // with no match and no selection the key passes on.
                var filtered = GetFilteredHeaders();

                if (filtered.Count == 1)
                {
                    NavigateToHeader(filtered[0]);
                    e.Handled = true;
                }
                else if (HeadersList.SelectedItem is HeaderEntry selected)
                {
                    NavigateToHeader(selected);
                    e.Handled = true;
                }
            }
        }

        private void HeadersList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element that was hit, so walking up its visual tree
            // tells where the double-click landed.
            var source = e.OriginalSource as System.Windows.DependencyObject;

            // Double-clicks on a column header or scroll bar are ignored, so resizing or scrolling
            // does not trigger navigation.
            if (FindAncestor<GridViewColumnHeader>(source) != null ||
                FindAncestor<System.Windows.Controls.Primitives.ScrollBar>(source) != null)
                return;

            // Clicks on empty list space below the rows are ignored as well, even while a row is
            // still selected.
            if (FindAncestor<ListViewItem>(source) == null)
                return;

            if (HeadersList.SelectedItem is HeaderEntry selected)
            {
                NavigateToHeader(selected);
            }
        }

        private void HeadersList_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter on the list navigates to the selected row and stops the key there.
            if (e.Key == System.Windows.Input.Key.Return &&
                HeadersList.SelectedItem is HeaderEntry selected)
            {
                NavigateToHeader(selected);
                e.Handled = true;
            }
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            // Go prefers the selected row and falls back to the single remaining match. With
            // several matches and no selection, nothing happens.
            if (HeadersList.SelectedItem is HeaderEntry selected)
            {
                NavigateToHeader(selected);
            }
            else
            {
                var filtered = GetFilteredHeaders();

                if (filtered.Count == 1)
                {
                    NavigateToHeader(filtered[0]);
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Handled in the preview (tunnelling) phase, so Escape closes the window from
            // whichever control has focus before that control can act on it.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private bool FilterHeaders(object obj)
        {
            // Only HeaderEntry items pass the filter.
            if (!(obj is HeaderEntry entry))
                return false;

            // The search text is trimmed, so empty or whitespace-only text shows every entry.
            var filter = (SearchBox.Text ?? string.Empty).Trim();

            if (string.IsNullOrEmpty(filter))
            {
                return true;
            }

            // This is a case-insensitive substring match against header, sheet or workbook name;
            // the address is not searched. For example, "id" matches a header "OrderId" or a sheet
            // "Ids", and a null property simply does not match.
            filter = filter.ToLowerInvariant();

            return (entry.Header?.ToLowerInvariant().Contains(filter) == true) ||
                   (entry.Sheet?.ToLowerInvariant().Contains(filter) == true) ||
                   (entry.Workbook?.ToLowerInvariant().Contains(filter) == true);
        }

        private async System.Threading.Tasks.Task RefreshHeadersAsync()
        {
            // Returns before Excel is known or while a scan is running. Overlapping calls are
            // dropped, not queued.
            if (_excelApp == null)
                return;

            if (_isLoading)
                return;

            try
            {
                _isLoading = true;
                UpdateUiEnabledState();
                // Shows the busy text and the wait cursor.
                SetStatus("Scanning...", true);

                // The scope is read on the UI thread before Task.Run, because WPF controls cannot
                // be read from the worker thread.
                var scope = GetSelectedScope();
                // CollectHeaders runs on a thread-pool thread so the window stays responsive while
                // Excel is queried. The continuation after await returns to the UI thread, which
                // the collection updates below rely on.
                var entries = await System.Threading.Tasks.Task.Run(() => CollectHeaders(scope));

                // The collection is replaced only after a successful scan; on failure the previous
                // list stays.
                _headers.Clear();

                // Entries are sorted case-insensitively by header text, so "amount" and "Amount"
                // sit together. Equal texts keep their scan order because OrderBy is stable.
                foreach (var entry in entries.OrderBy(h => h.Header, StringComparer.OrdinalIgnoreCase))
                {
                    _headers.Add(entry);
                }

                // Shows the empty-state text only when the scan found nothing at all. A filter
                // that hides every row does not show it.
                EmptyStateText.Visibility = _headers.Count == 0
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                // The new items go through the filter, the selection is moved onto a visible row,
                // and the count is updated.
                _headersView.Refresh();
                EnsureSelectionAfterFilter();
                UpdateCount();
                SetStatus("Ready", false);
            }
            catch (Exception ex)
            {
                // Leaves the previous list in place and reports the error.
                SetStatus("Failed to scan headers", false);
                MessageBox.Show(this, ex.Message, "Quick Header", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Cleared in finally, so a failed scan still re-enables the inputs.
                _isLoading = false;
                UpdateUiEnabledState();
            }
        }

        private HeaderScope GetSelectedScope()
        {
            // The scope comes from the Tag string of the selected combo box item, parsed by enum
            // name, for example "AllWorkbooks". A missing, blank or unrecognised tag falls back to
            // CurrentRange.
            var selectedItem = ScopeComboBox.SelectedItem as ComboBoxItem;
            var tag = selectedItem?.Tag as string;

            if (string.IsNullOrWhiteSpace(tag))
                return HeaderScope.CurrentRange;

            if (Enum.TryParse(tag, out HeaderScope scope))
            {
                return scope;
            }

            return HeaderScope.CurrentRange;
        }

        private List<HeaderEntry> CollectHeaders(HeaderScope scope)
        {
            var results = new List<HeaderEntry>();
            // One dedup set is shared across the whole scan, keyed by workbook, sheet and cell
            // address and ignoring case. A cell reached twice, as a table header and again as the
            // top row of the used range, is therefore listed once under whichever source reached
            // it first.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            switch (scope)
            {
                case HeaderScope.CurrentRange:
                    CollectFromCurrentRange(results, seen);
                    break;
                case HeaderScope.CurrentWorkbook:
                    Workbook activeWorkbook = null;
                    try
                    {
                        // Only the active workbook is scanned; with no workbook open, nothing is
                        // collected.
                        activeWorkbook = _excelApp?.ActiveWorkbook;
                        if (activeWorkbook != null)
                        {
                            CollectFromWorkbook(activeWorkbook, results, seen);
                        }
                    }
                    finally
                    {
                        if (activeWorkbook != null)
                        {
                            Marshal.ReleaseComObject(activeWorkbook);
                        }
                    }
                    break;
                case HeaderScope.AllWorkbooks:
                    Workbooks workbooks = null;
                    try
                    {
                        workbooks = _excelApp?.Workbooks;
                        if (workbooks != null)
                        {
                            // Excel collections are 1-based, so the loop runs from 1 to Count
                            // inclusive, with the count read once.
                            int workbookCount = workbooks.Count;
                            for (int i = 1; i <= workbookCount; i++)
                            {
                                Workbook workbook = null;
                                try
                                {
                                    workbook = workbooks[i];
                                    // Add-in workbooks are skipped; continue still runs the
                                    // finally block that releases the workbook.
                                    if (workbook == null || workbook.IsAddin)
                                        continue;

                                    CollectFromWorkbook(workbook, results, seen);
                                }
                                finally
                                {
                                    if (workbook != null)
                                    {
                                        Marshal.ReleaseComObject(workbook);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (workbooks != null)
                        {
                            Marshal.ReleaseComObject(workbooks);
                        }
                    }
                    break;
            }

            return results;
        }

        private void CollectFromCurrentRange(List<HeaderEntry> results, HashSet<string> seen)
        {
            Excel.Range selection = null;
            try
            {
                // The selection can be something other than a cell range, such as a chart or
                // shape. The as-cast then yields null and nothing is collected.
                selection = _excelApp?.Selection as Excel.Range;
                if (selection == null)
                    return;

                var worksheet = selection.Worksheet;
                // The workbook is the worksheet's Parent; missing names fall back to empty
                // strings.
                var parent = worksheet?.Parent as Excel.Workbook;
                var workbookName = parent?.Name ?? string.Empty;
                var sheetName = worksheet?.Name ?? string.Empty;

                Excel.ListObject listObject = null;
                try
                {
                    // Reading ListObject can fail, and a failure is treated as the selection not
                    // being inside a table.
                    listObject = selection.ListObject;
                }
                catch
                {
                    listObject = null;
                }

                // Inside a table, only that table's header row is used. Otherwise the first row of
                // the contiguous block around the selection (CurrentRegion) is taken as the header
                // row.
                if (listObject != null)
                {
                    CollectFromTable(
                        listObject,
                        workbookName,
                        sheetName,
                        "Table",
                        results,
                        seen);
                }
                else
                {
                    Excel.Range currentRegion = null;
                    try
                    {
                        currentRegion = selection.CurrentRegion;
                        if (currentRegion != null &&
                            currentRegion.Rows.Count >= 1 &&
                            currentRegion.Columns.Count >= 1)
                        {
                            CollectFromRange(
                                currentRegion,
                                workbookName,
                                sheetName,
                                "Current Region",
                                results,
                                seen);
                        }
                    }
                    finally
                    {
                        if (currentRegion != null) Marshal.ReleaseComObject(currentRegion);
                    }
                }

                // Releases the objects obtained above once collection has finished.
                if (listObject != null) Marshal.ReleaseComObject(listObject);
                if (worksheet != null) Marshal.ReleaseComObject(worksheet);
                if (parent != null) Marshal.ReleaseComObject(parent);
            }
            finally
            {
                if (selection != null) Marshal.ReleaseComObject(selection);
            }
        }

        private void CollectFromWorkbook(Workbook workbook, List<HeaderEntry> results, HashSet<string> seen)
        {
            Sheets sheets = null;
            try
            {
                // Worksheets holds only worksheets, so chart sheets are not visited. The as-cast
                // and the null check in CollectFromWorksheet still guard against any other type.
                sheets = workbook.Worksheets;
                int sheetCount = sheets.Count;
                for (int i = 1; i <= sheetCount; i++)
                {
                    Worksheet worksheet = null;
                    try
                    {
                        worksheet = sheets[i] as Worksheet;
                        // The workbook name is stamped on every entry found in this sheet.
                        CollectFromWorksheet(worksheet, workbook.Name, results, seen);
                    }
                    finally
                    {
                        if (worksheet != null)
                        {
                            Marshal.ReleaseComObject(worksheet);
                        }
                    }
                }
            }
            finally
            {
                if (sheets != null)
                {
                    Marshal.ReleaseComObject(sheets);
                }
            }
        }

        private void CollectFromWorksheet(Worksheet sheet, string workbookName, List<HeaderEntry> results, HashSet<string> seen)
        {
            if (sheet == null)
                return;

            var sheetName = sheet.Name;

            // Tables are read first, so their header cells are labelled "Table" before the
            // used-range pass reaches the same cells.
            ListObjects listObjects = null;
            try
            {
                listObjects = sheet.ListObjects;
                if (listObjects != null)
                {
                    int tableCount = listObjects.Count;
                    for (int i = 1; i <= tableCount; i++)
                    {
                        ListObject listObject = null;
                        try
                        {
                            listObject = listObjects[i];
                            CollectFromTable(
                                listObject,
                                workbookName,
                                sheetName,
                                "Table",
                                results,
                                seen);
                        }
                        finally
                        {
                            if (listObject != null)
                            {
                                Marshal.ReleaseComObject(listObject);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (listObjects != null)
                {
                    Marshal.ReleaseComObject(listObjects);
                }
            }

            // Then the first row of the sheet's used range is treated as a header row. Cells
            // already recorded from a table are skipped by the shared set.
            Excel.Range usedRange = null;
            try
            {
                usedRange = sheet.UsedRange;
                if (usedRange != null &&
                    usedRange.Rows.Count >= 1 &&
                    usedRange.Columns.Count >= 1)
                {
                    CollectFromRange(
                        usedRange,
                        workbookName,
                        sheetName,
                        "Range",
                        results,
                        seen);
                }
            }
            finally
            {
                if (usedRange != null) Marshal.ReleaseComObject(usedRange);
            }
        }

        private void CollectFromTable(ListObject table, string workbookName, string sheetName, string sourceType, List<HeaderEntry> results, HashSet<string> seen)
        {
            // A table whose header row is hidden has no header row range and contributes nothing.
            if (table == null || table.HeaderRowRange == null)
                return;

            Excel.Range headerRange = null;
            try
            {
                headerRange = table.HeaderRowRange;
                if (headerRange == null)
                    return;

                CollectFromHeaderRange(
                    headerRange,
                    workbookName,
                    sheetName,
                    sourceType,
                    results,
                    seen);
            }
            finally
            {
                if (headerRange != null)
                {
                    Marshal.ReleaseComObject(headerRange);
                }
            }
        }

        private void CollectFromRange(Excel.Range range, string workbookName, string sheetName, string sourceType, List<HeaderEntry> results, HashSet<string> seen)
        {
            if (range == null || range.Rows.Count < 1 || range.Columns.Count < 1)
                return;

            Excel.Range headerRow = null;
            try
            {
                // Rows[1] is the first row of the given range, not of the sheet. For a used range
                // starting at row 3, that is sheet row 3.
                headerRow = range.Rows[1, Type.Missing] as Excel.Range;
                if (headerRow == null)
                    return;

                CollectFromHeaderRange(
                    headerRow,
                    workbookName,
                    sheetName,
                    sourceType,
                    results,
                    seen);
            }
            finally
            {
                if (headerRow != null)
                {
                    Marshal.ReleaseComObject(headerRow);
                }
            }
        }

        private void CollectFromHeaderRange(Excel.Range headerRange, string workbookName, string sheetName, string sourceType, List<HeaderEntry> results, HashSet<string> seen)
        {
            if (headerRange == null)
                return;

            // Walks each column of the first row only.
            int columnCount = headerRange.Columns.Count;
            for (int colIndex = 1; colIndex <= columnCount; colIndex++)
            {
                Excel.Range cell = null;
                try
                {
                    cell = headerRange.Cells[1, colIndex] as Excel.Range;
                    if (cell == null)
                        continue;

                    // Value2 returns the raw cell value, so a numeric or date header becomes its
                    // number text through Convert.ToString. Blank cells and whitespace-only text
                    // are skipped.
                    object rawValue = cell.Value2;
                    var text = Convert.ToString(rawValue)?.Trim();

                    if (string.IsNullOrEmpty(text))
                        continue;

                    // This is an absolute A1 address such as "$B$1", which NavigateToHeader uses
                    // to find the cell again.
                    var address = cell.get_Address(
                        RowAbsolute: true,
                        ColumnAbsolute: true,
                        ReferenceStyle: Excel.XlReferenceStyle.xlA1);

                    // Key example: workbook "Book1.xlsx", sheet "Data" and address "$B$1" give
                    // "Book1.xlsx|Data|$B$1". A second add of the same key returns false, and the
                    // cell is skipped.
                    var key = $"{workbookName}|{sheetName}|{address}";
                    if (!seen.Add(key))
                        continue;

                    results.Add(new HeaderEntry
                    {
                        Header = text,
                        Sheet = sheetName,
                        Workbook = workbookName,
                        Address = address,
                        SourceType = sourceType
                    });
                }
                finally
                {
                    // Each cell is released in its own iteration, including skipped ones.
                    if (cell != null)
                    {
                        Marshal.ReleaseComObject(cell);
                    }
                }
            }
        }

        private void NavigateToHeader(HeaderEntry entry)
        {
            // Nothing can be navigated before the Excel application is known.
            if (_excelApp == null)
                return;

            try
            {
                Workbook workbook = null;
                Worksheet worksheet = null;
                Excel.Range target = null;

                try
                {
                    // The entry is looked up again by workbook name, sheet name and address, so
                    // renaming or closing either since the scan makes navigation fail. Any failure
                    // is shown as a warning and the window stays open.
                    workbook = _excelApp.Workbooks[entry.Workbook];
                    if (workbook == null)
                    {
                        throw new InvalidOperationException($"Workbook \"{entry.Workbook}\" is no longer open.");
                    }

                    worksheet = workbook.Worksheets[entry.Sheet] as Excel.Worksheet;
                    if (worksheet == null)
                    {
                        throw new InvalidOperationException($"Worksheet \"{entry.Sheet}\" is no longer available.");
                    }

                    // The workbook and sheet are activated before Select, because Excel can only
                    // select a range on the active sheet.
                    workbook.Activate();
                    worksheet.Activate();

                    target = worksheet.Range[entry.Address];
                    if (target == null)
                    {
                        throw new InvalidOperationException($"Cell {entry.Address} is no longer available.");
                    }

                    target.Select();

                    // Scrolls the active window so the header cell sits at the top-left of the
                    // view.
                    _excelApp.ActiveWindow.ScrollRow = target.Row;
                    _excelApp.ActiveWindow.ScrollColumn = target.Column;

                    // The window closes only after the cell has been selected successfully.
                    Close();
                }
                finally
                {
                    if (target != null) Marshal.ReleaseComObject(target);
                    if (worksheet != null) Marshal.ReleaseComObject(worksheet);
                    if (workbook != null) Marshal.ReleaseComObject(workbook);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Quick Header", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SetStatus(string text, bool isBusy)
        {
            // Dispatcher.Invoke runs the update on the window's UI thread; when called from that
            // thread, as in RefreshHeadersAsync, it runs at once.
            Dispatcher.Invoke(() =>
            {
                StatusText.Text = text;
                Cursor = isBusy ? System.Windows.Input.Cursors.Wait : System.Windows.Input.Cursors.Arrow;
            });
        }

        private void UpdateCount()
        {
            // Counts the items the filtered view currently exposes, not the whole collection. For
            // example, 12 scanned entries with 3 matching shows "3 headers".
            int count = _headersView.Cast<object>().Count();
            CountText.Text = count == 1 ? "1 header" : string.Format("{0} headers", count);
        }

        private void UpdateUiEnabledState()
        {
            // While a scan runs, every input is disabled, including Cancel. Go additionally needs
            // a selected row.
            bool enable = !_isLoading;

            SearchBox.IsEnabled = enable;
            ScopeComboBox.IsEnabled = enable;
            HeadersList.IsEnabled = enable;
            GoButton.IsEnabled = enable && HeadersList.SelectedItem != null;
            RefreshButton.IsEnabled = enable;
            CancelButton.IsEnabled = enable;
        }

        private List<HeaderEntry> GetFilteredHeaders()
        {
            // Snapshot of the visible entries in view order, after filtering.
            return _headersView.Cast<HeaderEntry>().ToList();
        }

        private void EnsureSelectionAfterFilter()
        {
            var filtered = GetFilteredHeaders();

            // With nothing visible, the selection is cleared, so Go becomes disabled.
            if (filtered.Count == 0)
            {
                HeadersList.SelectedItem = null;
                UpdateUiEnabledState();
                return;
            }

            // Keeps the current selection if an entry for the same workbook, sheet and address is
            // still visible. Entries are structs stored boxed, so identity is compared by those
            // fields rather than by reference, which also survives a rescan.
            if (HeadersList.SelectedItem is HeaderEntry current &&
                filtered.Any(h => AreSameHeader(h, current)))
            {
                UpdateUiEnabledState();
                return;
            }

            // Otherwise the first visible entry is selected. For example, narrowing the search so
            // that the selected row disappears moves the selection to the top match.
            HeadersList.SelectedItem = filtered[0];
            UpdateUiEnabledState();
        }

        private static bool AreSameHeader(HeaderEntry left, HeaderEntry right)
        {
            // Workbook, sheet and address are compared ignoring case; header text and source type
            // play no part.
            return string.Equals(left.Workbook, right.Workbook, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(left.Sheet, right.Sheet, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(left.Address, right.Address, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Value type describing one header cell: its text, the names locating it, its absolute A1
        /// address, and SourceType, one of "Table", "Current Region" or "Range" as passed by the
        /// collectors.
        /// </summary>
        private struct HeaderEntry
        {
            public string Header { get; set; }
            public string Sheet { get; set; }
            public string Workbook { get; set; }
            public string Address { get; set; }
            public string SourceType { get; set; }
        }

        /// <summary>
        /// Scan scopes. The names must match the Tag strings of the scope combo box items for
        /// GetSelectedScope to parse them.
        /// </summary>
        private enum HeaderScope
        {
            CurrentRange,
            CurrentWorkbook,
            AllWorkbooks
        }

        /// <summary>
        /// Walks up the visual tree from current until an element of type T is found, returning
        /// current itself when it already is one. It returns null when current is null or the root
        /// is passed without a match.
        /// </summary>
        private static T FindAncestor<T>(System.Windows.DependencyObject current) where T : System.Windows.DependencyObject
        {
            while (current != null && !(current is T))
            {
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            }

            return current as T;
        }
    }
}
