/*
 * Lists every visible worksheet of every visible workbook in a running Excel instance, filters the
 * list as the user types, and activates the chosen sheet. On load the window attaches to Excel,
 * trying AddinModule.CurrentInstance first and then Marshal.GetActiveObject. It then clears the
 * search, rebuilds the list and moves focus to the search box. The list is an observable
 * collection seen through its default collection view, and ApplyFilter replaces that view's
 * predicate and then updates the empty-state text and the selection. Enter, double-click or the
 * select button looks the workbook and sheet up again by name, activates them and closes the
 * window, or rebuilds the list if either has gone.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using WpfMessageBox = System.Windows.MessageBox;
using WpfMessageBoxButton = System.Windows.MessageBoxButton;
using WpfMessageBoxImage = System.Windows.MessageBoxImage;

namespace getTemplatesList.Wpf
{
    public partial class QuickTabWindow : Window
    {
        /// <summary>
        /// Cleared and refilled in place by RefreshSheets and never replaced, so the view built in
        /// the constructor stays bound to it and it always holds the full, unfiltered list.
        /// </summary>
        private readonly ObservableCollection<SheetEntry> _sheets = new ObservableCollection<SheetEntry>();
        /// <summary>
        /// Filtering happens only here, by setting Filter, so the underlying collection is never
        /// trimmed.
        /// </summary>
        private readonly ICollectionView _sheetsView;
        /// <summary>
        /// Null until AttachToExcel succeeds, and never reassigned after that; most methods check
        /// it before touching Excel.
        /// </summary>
        private Excel.Application _excelApp;
        /// <summary>
        /// When false, search matches sheet names only; when true, it also matches the workbook
        /// name and full path.
        /// </summary>
        private bool _includeDocumentInfo;

        public QuickTabWindow()
        {
            InitializeComponent();
            _sheetsView = CollectionViewSource.GetDefaultView(_sheets);
            TabsList.ItemsSource = _sheetsView;
            // Attaching waits for Loaded because a failed attach shows a message box owned by this
            // window and then closes it.
            Loaded += QuickTabWindow_Loaded;
            KeyDown += QuickTabWindow_KeyDown;
            _includeDocumentInfo = false;
        }

        private void PrepareForDisplay()
        {
            SearchBox.Text = string.Empty;
            if (IncludeDocumentInfoCheckBox != null)
            {
                IncludeDocumentInfoCheckBox.IsChecked = false;
            }

            // Set directly as well, because setting IsChecked to false when it is already false
            // raises no change event, so the handler would not reset the field.
            _includeDocumentInfo = false;
            RefreshSheets();
            // Queued through the dispatcher so focus is set after the current handler and pending
            // work finish, rather than during them.
            Dispatcher.BeginInvoke(new Action(() => SearchBox.Focus()), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void QuickTabWindow_Loaded(object sender, RoutedEventArgs e)
        {
            AttachToExcel();
            // A failed attach has already reported its error and closed the window.
            if (_excelApp == null) return;
            PrepareForDisplay();
        }

        private void QuickTabWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
            else if (e.Key == Key.F5)
            {
                // The current search text is kept, because ApplyFilter reads it from SearchBox
                // after the rebuild.
                RefreshSheets();
                e.Handled = true;
            }
        }

        private void AttachToExcel()
        {
            // Only one attach is made; later calls are no-ops once an application is held.
            if (_excelApp != null)
            {
                return;
            }

            try
            {
                object candidate = AddinModule.CurrentInstance?.ExcelApp;

                if (candidate == null)
                {
                    try
                    {
                        // GetActiveObject throws when no Excel instance is registered, so the
                        // exception is swallowed and the null check below reports the failure
                        // instead.
                        candidate = Marshal.GetActiveObject("Excel.Application");
                    }
                    catch
                    {
                    }
                }

                if (candidate == null)
                {
                    WpfMessageBox.Show(this, "Unable to access Excel instance.", "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
                    Close();
                    return;
                }

                // A candidate that is not an Excel application makes this cast throw, and the
                // catch below reports it and closes the window, leaving _excelApp null.
                _excelApp = (Excel.Application)candidate;
            }
            catch (Exception ex)
            {
                WpfMessageBox.Show(this, ex.Message, "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
                Close();
            }
        }

        private void RefreshSheets()
        {
            if (_excelApp == null)
            {
                AttachToExcel();
                if (_excelApp == null)
                {
                    return;
                }
            }

            try
            {
                // Cleared before enumerating, so a COM failure partway through leaves a partial
                // list rather than duplicates.
                _sheets.Clear();

                foreach (Excel.Workbook workbook in _excelApp.Workbooks)
                {
                    // Workbooks with no windows, or whose first window is hidden, are skipped
                    // entirely.
                    if (!IsWorkbookVisible(workbook))
                    {
                        continue;
                    }

                    foreach (Excel.Worksheet worksheet in workbook.Worksheets)
                    {
                        // Only xlSheetVisible passes, so both hidden and very hidden sheets are
                        // left out.
                        if (worksheet.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            continue;
                        }

                        string workbookPath = string.Empty;
                        // A failure reading FullName loses only the path; the sheet is still
                        // listed, and path matching then ignores it because the path is empty.
                        try
                        {
                            workbookPath = workbook.FullName;
                        }
                        catch
                        {
                            workbookPath = string.Empty;
                        }

                        _sheets.Add(new SheetEntry(workbook.Name, worksheet.Name, workbookPath));
                    }
                }
            }
            catch (COMException comEx)
            {
                WpfMessageBox.Show(this, "Unable to read Excel sheets: " + comEx.Message,
                    "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                WpfMessageBox.Show(this, ex.Message, "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
            }
            finally
            {
                // Runs even after an error message, so the empty-state text matches whatever was
                // loaded before the failure.
                UpdateEmptyState();
            }

            // Reapplies the current search to the new items and restores a selection.
            ApplyFilter();
        }

        private static bool IsWorkbookVisible(Excel.Workbook workbook)
        {
            try
            {
                // Excel window collections are 1-based, so index 1 is the first window; any COM
                // error counts as not visible.
                return workbook.Windows.Count > 0 && workbook.Windows[1].Visible;
            }
            catch
            {
                return false;
            }
        }

        private void ApplyFilter()
        {
            // Tolerates a null SearchBox or null text, and surrounding spaces are ignored.
            string filterText = SearchBox?.Text?.Trim() ?? string.Empty;

            if (string.IsNullOrWhiteSpace(filterText))
            {
                _sheetsView.Filter = null;
            }
            else
            {
                string filter = filterText.ToLowerInvariant();
                // Example: with search "sales" and the box unchecked, sheet "Q1 Sales" matches but
                // sheet "Data" in workbook "Sales.xlsx" does not; checking the box makes both
                // match. The predicate reads _includeDocumentInfo each time it runs, not when it
                // is created.
                _sheetsView.Filter = item =>
                {
                    if (!(item is SheetEntry entry))
                    {
                        return false;
                    }

                    if (entry.SheetName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }

                    if (!_includeDocumentInfo)
                    {
                        return false;
                    }

                    if (entry.WorkbookName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }

                    if (!string.IsNullOrEmpty(entry.WorkbookPath)
                        && entry.WorkbookPath.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }

                    return false;
                };
            }

            _sheetsView.Refresh();
            // Both follow Refresh so they see only the items that pass the filter.
            UpdateEmptyState();
            EnsureSelection();
        }

        private void UpdateEmptyState()
        {
            // Counts the filtered view, not _sheets, so the text also appears when a search
            // matches nothing.
            bool hasItems = _sheetsView.Cast<object>().Any();
            EmptyStateText.Visibility = hasItems ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// An existing selection is kept; otherwise the first visible item is selected so Enter in
        /// the search box works without arrowing into the list.
        /// </summary>
        private void EnsureSelection()
        {
            if (!_sheetsView.Cast<object>().Any())
            {
                TabsList.SelectedItem = null;
                return;
            }

            if (TabsList.SelectedItem == null)
            {
                TabsList.SelectedIndex = 0;
            }
        }

        private void SearchBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ApplyFilter();
        }

        private void IncludeDocumentInfoCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            _includeDocumentInfo = IncludeDocumentInfoCheckBox?.IsChecked == true;
            ApplyFilter();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box opens the highlighted entry, which EnsureSelection keeps
            // present whenever the list is non-empty.
            if (e.Key == Key.Return && TabsList.SelectedItem is SheetEntry entry)
            {
                NavigateToSheet(entry);
                e.Handled = true;
            }
        }

        private void TabsList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (TabsList.SelectedItem is SheetEntry entry)
            {
                NavigateToSheet(entry);
            }
        }

        private void TabsList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && TabsList.SelectedItem is SheetEntry entry)
            {
                NavigateToSheet(entry);
                e.Handled = true;
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            RefreshSheets();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (TabsList.SelectedItem is SheetEntry entry)
            {
                NavigateToSheet(entry);
            }
        }

        /// <summary>
        /// Entries hold only names, so the workbook and sheet are found again here; the window
        /// closes only on success and stays open after any error.
        /// </summary>
        private void NavigateToSheet(SheetEntry entry)
        {
            if (_excelApp == null)
            {
                return;
            }

            try
            {
                // The first open workbook whose name matches, ignoring case, is used.
                Excel.Workbook workbook = FindWorkbook(entry.WorkbookName);
                if (workbook == null)
                {
                    WpfMessageBox.Show(this, "The workbook is no longer available.", "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Information);
                    RefreshSheets();
                    return;
                }

                // The workbook is activated before the sheet lookup, so if the sheet has gone
                // Excel has already switched workbooks when the message appears.
                workbook.Activate();

                Excel.Worksheet worksheet = FindWorksheet(workbook, entry.SheetName);
                if (worksheet == null)
                {
                    WpfMessageBox.Show(this, "The worksheet is no longer available.", "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Information);
                    RefreshSheets();
                    return;
                }

                worksheet.Activate();
                Close();
            }
            catch (COMException comEx)
            {
                WpfMessageBox.Show(this, "Unable to navigate to sheet: " + comEx.Message,
                    "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                WpfMessageBox.Show(this, ex.Message, "Quick Tab", WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
            }
        }

        private Excel.Workbook FindWorkbook(string name)
        {
            foreach (Excel.Workbook workbook in _excelApp.Workbooks)
            {
                if (string.Equals(workbook.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return workbook;
                }
            }

            return null;
        }

        private static Excel.Worksheet FindWorksheet(Excel.Workbook workbook, string sheetName)
        {
            foreach (Excel.Worksheet worksheet in workbook.Worksheets)
            {
                if (string.Equals(worksheet.Name, sheetName, StringComparison.OrdinalIgnoreCase))
                {
                    return worksheet;
                }
            }

            return null;
        }

        /// <summary>
        /// Escape is handled on the tunnelling pass so it closes the window even when a focused
        /// child such as the search box would otherwise consume it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// An immutable value holding only names and a path, never COM objects; a null path is
        /// stored as an empty string.
        /// </summary>
        private readonly struct SheetEntry
        {
            public SheetEntry(string workbookName, string sheetName, string workbookPath)
            {
                WorkbookName = workbookName;
                SheetName = sheetName;
                WorkbookPath = workbookPath ?? string.Empty;
            }

            public string WorkbookName { get; }
            public string SheetName { get; }
            public string WorkbookPath { get; }
        }
    }
}
