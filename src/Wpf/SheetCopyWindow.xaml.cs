/*
 * Copies the active Excel worksheet, taken from the running Excel instance over COM, to one of
 * five destinations the user picks with radio buttons: the current workbook, a new workbook that
 * is saved or left open, a workbook file chosen on disk, or another open workbook.
 * CopyButton_Click reads the destination and position ("First" or "Last"), runs the matching copy
 * method, and closes the window on success unless the keep-open setting is on. That setting lives
 * in the current user's registry, is read when the window loads and is written whenever the
 * checkbox changes. Each copy method attaches to Excel, checks for an active workbook and
 * worksheet, reports through message boxes and releases every COM reference it took in a finally
 * block.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using InteropExcel = Microsoft.Office.Interop.Excel;
using getTemplatesList.Wpf.Dialogs;

namespace getTemplatesList.Wpf
{
    public partial class SheetCopyWindow : Window
    {
        private const string SettingsRegistryPath = @"SOFTWARE\MCUtil\Settings";
        private const string KeepFormOpenValue = "Keep Form Open";
        /// <summary>
        /// Mirrors KeepOpenCheckBox; when true, a successful copy leaves the window open instead of
        /// setting DialogResult.
        /// </summary>
        private bool _keepOpen = false;

        public SheetCopyWindow()
        {
            this.InitializeComponent();
            this.Loaded += SheetCopyWindow_Loaded;
        }

        /// <summary>
        /// Reads the keep-open setting only once the window has loaded, so the checkbox starts out
        /// showing the stored value.
        /// </summary>
        private void SheetCopyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LoadRegistrySetting();
        }

        private void LoadRegistrySetting()
        {
            // Opens the key for writing or creates it, so the key exists after the first load even
            // when the value has never been stored.
            using (var settingsKey = Registry.CurrentUser.OpenSubKey(SettingsRegistryPath, writable: true)
                   ?? Registry.CurrentUser.CreateSubKey(SettingsRegistryPath))
            {
                // If the key can be neither opened nor created, the setting falls back to off
                // rather than throwing.
                if (settingsKey == null)
                {
                    _keepOpen = false;
                    KeepOpenCheckBox.IsChecked = false;
                    return;
                }

                // A missing value defaults to "FALSE". bool.TryParse ignores case, so the stored
                // "TRUE" parses to true, while any text it cannot parse counts as false.
                var value = settingsKey.GetValue(KeepFormOpenValue, "FALSE")?.ToString() ?? "FALSE";
                _keepOpen = bool.TryParse(value, out var parsed) && parsed;
                KeepOpenCheckBox.IsChecked = _keepOpen;
            }
        }

        private void KeepOpenCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked (indeterminate) is stored as off, the same as unchecked.
            _keepOpen = KeepOpenCheckBox.IsChecked == true;
            using (var settingsKey = Registry.CurrentUser.OpenSubKey(SettingsRegistryPath, writable: true)
                   ?? Registry.CurrentUser.CreateSubKey(SettingsRegistryPath))
            {
                // Stored as the strings "TRUE"/"FALSE", the form LoadRegistrySetting parses back.
                settingsKey?.SetValue(KeepFormOpenValue, _keepOpen ? "TRUE" : "FALSE");
            }
        }

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons stay disabled while the copy runs, because the Excel calls and their
            // dialogs block, and a second click could start another copy. The finally block turns
            // them back on on every path, including the early return.
            CopyButton.IsEnabled = false;
            CancelButton.IsEnabled = false;
            StatusTextBlock.Text = "Copying\u2026";
            try
            {
                var position = GetSelectedPosition();
                bool success = false;
                string successMessage = string.Empty;

                // Only one branch runs, chosen by the first checked radio button; the position is
                // read up front but only three destinations use it.
                if (CurrentWorkbookRadio.IsChecked == true)
                {
                    success = CopySheetToCurrentWorkbook(position);
                    successMessage = "Copied to current workbook.";
                }
                else if (NewWorkbookSaveRadio.IsChecked == true)
                {
                    success = CopySheetToNewWorkbookAndSave();
                    successMessage = "Copied to new workbook.";
                }
                else if (NewWorkbookNoSaveRadio.IsChecked == true)
                {
                    success = CopySheetToNewWorkbook();
                    successMessage = "Copied to new workbook.";
                }
                else if (ExistingWorkbookRadio.IsChecked == true)
                {
                    success = CopySheetToExistingWorkbook(position);
                    successMessage = "Copied to existing workbook.";
                }
                else if (OpenWorkbookRadio.IsChecked == true)
                {
                    success = CopySheetToOpenWorkbook(position);
                    successMessage = "Copied to open workbook.";
                }
                else
                {
                    MessageBox.Show(this, "Select a destination option first.", "Copy Sheet", MessageBoxButton.OK, MessageBoxImage.Information);
                    StatusTextBlock.Text = string.Empty;
                    return;
                }

                // The copy methods show their own messages and return false on cancel or failure,
                // so a false result just clears the status instead of reporting an error.
                StatusTextBlock.Text = success ? successMessage : string.Empty;

                if (success && !_keepOpen)
                {
                    // Setting DialogResult closes the modal window; with keep-open on, the window
                    // stays so another sheet can be copied.
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                // Catches only what escapes the copy methods, which already catch and report their
                // own Excel errors.
                MessageBox.Show(this, ex.Message, "Copy Sheet", MessageBoxButton.OK, MessageBoxImage.Error);
                StatusTextBlock.Text = "Copy failed.";
            }
            finally
            {
                CopyButton.IsEnabled = true;
                CancelButton.IsEnabled = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private string GetSelectedPosition()
        {
            // Any state other than First checked, including null, yields "Last".
            return FirstPositionRadio.IsChecked == true ? "First" : "Last";
        }

        /// <summary>
        /// Copies the active sheet within its own workbook. "First" puts it before sheet 1, and
        /// "Last" puts it after the sheet at index Sheets.Count. For example, with 3 sheets the
        /// copy goes after Sheets[3] and becomes sheet 4.
        /// </summary>
        private bool CopySheetToCurrentWorkbook(string position)
        {
            InteropExcel.Application excelApp = null;
            InteropExcel.Workbook workbook = null;
            InteropExcel.Worksheet currentSheet = null;
            InteropExcel.Worksheet referenceSheet = null;
            InteropExcel.Worksheet newSheet = null;
            bool success = false;

            try
            {
                excelApp = GetExcelApplication();
                // GetExcelApplication has already warned when Excel is not running, so no second
                // message is shown.
                if (excelApp == null) return false;

                workbook = excelApp.ActiveWorkbook;
                if (workbook == null)
                {
                    ShowWarning("No active workbook found.");
                    return false;
                }

                currentSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                if (currentSheet == null)
                {
                    ShowWarning("No active worksheet found.");
                    return false;
                }

                switch (position)
                {
                    case "First":
                        referenceSheet = workbook.Sheets[1] as InteropExcel.Worksheet;
                        currentSheet.Copy(Before: referenceSheet);
                        break;
                    case "Last":
                        int lastIndex = workbook.Sheets.Count;
                        referenceSheet = workbook.Sheets[lastIndex] as InteropExcel.Worksheet;
                        currentSheet.Copy(After: referenceSheet);
                        break;
                    default:
                        ShowWarning("Invalid position selected.");
                        return false;
                }

                // After Worksheet.Copy with Before or After, Excel makes the copy the active
                // sheet, so this reference is the new sheet. It is kept only to be released.
                newSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                success = true;
                ShowInfo("Sheet copied successfully.");
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                success = false;
            }
            finally
            {
                // References are released roughly in reverse order of acquisition;
                // ReleaseComObject skips the nulls left by an early return.
                ReleaseComObject(newSheet);
                ReleaseComObject(referenceSheet);
                ReleaseComObject(currentSheet);
                ReleaseComObject(workbook);
                ReleaseComObject(excelApp);
            }

            return success;
        }

        /// <summary>
        /// Copies the active sheet into a new workbook, asks for a file name and saves it there,
        /// then closes the copy and returns to the source workbook. Cancelling the dialog or giving
        /// an unknown extension returns false and discards the copy.
        /// </summary>
        private bool CopySheetToNewWorkbookAndSave()
        {
            InteropExcel.Application excelApp = null;
            InteropExcel.Workbook originalWorkbook = null;
            InteropExcel.Workbook newWorkbook = null;
            InteropExcel.Worksheet currentSheet = null;
            bool success = false;
            // Set once the new workbook has been closed normally, so the finally block closes it
            // only when an exception stopped the method first.
            bool closed = false;

            try
            {
                excelApp = GetExcelApplication();
                if (excelApp == null) return false;

                originalWorkbook = excelApp.ActiveWorkbook;
                if (originalWorkbook == null)
                {
                    ShowWarning("No active workbook found.");
                    return false;
                }

                currentSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                if (currentSheet == null)
                {
                    ShowWarning("No active worksheet found.");
                    return false;
                }

                // Worksheet.Copy with no arguments creates a new workbook holding just this sheet,
                // and that workbook becomes the active one.
                currentSheet.Copy();
                newWorkbook = excelApp.ActiveWorkbook;
                // Kept hidden while the save dialog is open.
                newWorkbook.Windows[1].Visible = false;

                var saveDialog = new SaveFileDialog
                {
                    Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm|Excel 97-2003 Workbook (*.xls)|*.xls",
                    DefaultExt = "xlsx",
                    AddExtension = true,
                    Title = "Save New Workbook"
                };

                var dialogResult = saveDialog.ShowDialog(this);
                if (dialogResult == true)
                {
                    string filePath = saveDialog.FileName;
                    // The format comes from the chosen extension, so that the written file matches
                    // its name.
                    InteropExcel.XlFileFormat? fileFormat = GetFileFormatFromExtension(filePath);
                    if (fileFormat != null)
                    {
                        // Shown again before saving, as a workbook saved hidden opens hidden.
                        newWorkbook.Windows[1].Visible = true;
                        newWorkbook.SaveAs(filePath, fileFormat.Value,
                                           Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                           InteropExcel.XlSaveAsAccessMode.xlNoChange,
                                           Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        ShowInfo($"Workbook saved as {Path.GetFileName(filePath)}.");
                        success = true;
                    }
                    else
                    {
                        ShowWarning("Invalid file extension.");
                    }
                }
                else
                {
                    ShowInfo("Operation cancelled. Workbook not saved.");
                }

                // Closed without saving in every outcome; after SaveAs the file on disk already
                // holds the copy.
                if (newWorkbook != null)
                    newWorkbook.Close(SaveChanges: false);

                closed = true;
                // Brings the user back to the workbook the sheet came from.
                originalWorkbook.Activate();
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                success = false;
            }
            finally
            {
                if (newWorkbook != null && !closed)
                {
                    // Errors here are ignored so that a failing Close cannot hide the exception
                    // already reported, or skip the releases that follow.
                    try
                    {
                        newWorkbook.Close(SaveChanges: false);
                    }
                    catch
                    {
                    }
                }

                ReleaseComObject(currentSheet);
                ReleaseComObject(newWorkbook);
                ReleaseComObject(originalWorkbook);
                ReleaseComObject(excelApp);
            }

            return success;
        }

        /// <summary>
        /// Copies the active sheet into a workbook file the user picks, reusing that workbook if
        /// Excel already has it open. Otherwise the method opens it, saves it and closes it again.
        /// </summary>
        private bool CopySheetToExistingWorkbook(string position)
        {
            InteropExcel.Application excelApp = null;
            InteropExcel.Workbook originalWorkbook = null;
            InteropExcel.Workbook targetWorkbook = null;
            InteropExcel.Worksheet currentSheet = null;
            bool success = false;

            try
            {
                excelApp = GetExcelApplication();
                if (excelApp == null) return false;

                originalWorkbook = excelApp.ActiveWorkbook;
                if (originalWorkbook == null)
                {
                    ShowWarning("No active workbook found.");
                    return false;
                }

                currentSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                if (currentSheet == null)
                {
                    ShowWarning("No active worksheet found.");
                    return false;
                }

                var dialog = new OpenFileDialog
                {
                    Filter = "Excel Workbook (*.xlsx;*.xlsm;*.xls)|*.xlsx;*.xlsm;*.xls",
                    Title = "Select an Excel Workbook"
                };

                var dialogResult = dialog.ShowDialog(this);
                if (dialogResult != true)
                {
                    ShowInfo("Operation cancelled.");
                    return false;
                }

                string filePath = dialog.FileName;
                // The chosen path is compared case-insensitively with each open workbook's
                // FullName, so a file already open in Excel is used as it is rather than opened a
                // second time.
                targetWorkbook = excelApp.Workbooks.Cast<InteropExcel.Workbook>()
                    .FirstOrDefault(wb => string.Equals(GetWorkbookKey(wb), filePath, StringComparison.OrdinalIgnoreCase));

                // Remembers whether this method opened the file, so that only such a workbook is
                // closed afterwards and one the user already had open stays open.
                bool opened = false;
                if (targetWorkbook == null)
                {
                    targetWorkbook = excelApp.Workbooks.Open(filePath);
                    opened = true;
                }

                CopySheetIntoWorkbook(currentSheet, targetWorkbook, position);
                // Saved in both cases, so a workbook that was already open also has the copy
                // written to disk.
                targetWorkbook.Save();
                success = true;
                ShowInfo("Sheet copied successfully.");

                if (opened)
                {
                    targetWorkbook.Close(SaveChanges: true);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                success = false;
            }
            finally
            {
                ReleaseComObject(currentSheet);
                ReleaseComObject(targetWorkbook);
                ReleaseComObject(originalWorkbook);
                ReleaseComObject(excelApp);
            }

            return success;
        }

        /// <summary>
        /// Lists the other visible open workbooks, lets the user choose one in
        /// OpenWorkbookSelectionWindow, copies the active sheet into it and saves it.
        /// </summary>
        private bool CopySheetToOpenWorkbook(string position)
        {
            InteropExcel.Application excelApp = null;
            InteropExcel.Workbook sourceWorkbook = null;
            InteropExcel.Worksheet currentSheet = null;
            bool success = false;

            try
            {
                excelApp = GetExcelApplication();
                if (excelApp == null) return false;

                sourceWorkbook = excelApp.ActiveWorkbook;
                if (sourceWorkbook == null)
                {
                    ShowWarning("No active workbook found.");
                    return false;
                }

                currentSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                if (currentSheet == null)
                {
                    ShowWarning("No active worksheet found.");
                    return false;
                }

                // The source workbook is excluded by key, and workbooks whose windows are all
                // hidden are left out as well.
                var availableWorkbooks = excelApp.Workbooks
                    .Cast<InteropExcel.Workbook>()
                    .Where(wb => !string.Equals(GetWorkbookKey(wb), GetWorkbookKey(sourceWorkbook), StringComparison.OrdinalIgnoreCase) && WorkbookVisible(wb))
                    .Select(wb => new WorkbookOption
                    {
                        Name = wb.Name,
                        Key = GetWorkbookKey(wb)
                    })
                    .ToList();

                // With only the source workbook, or only hidden ones besides it, there is nothing
                // to offer and the dialog is not shown.
                if (!availableWorkbooks.Any())
                {
                    ShowWarning("No other open workbooks found.");
                    return false;
                }

                var dialog = new OpenWorkbookSelectionWindow(availableWorkbooks)
                {
                    Owner = this
                };

                var result = dialog.ShowDialog();
                if (result != true)
                {
                    ShowInfo("Sheet not copied.");
                    return false;
                }

                // The dialog returns only a key, so the workbook is looked up again by key; if it
                // was closed while the dialog was open, nothing matches and a warning is shown.
                string selectedKey = dialog.SelectedWorkbookKey;
                var targetWorkbook = excelApp.Workbooks.Cast<InteropExcel.Workbook>()
                    .FirstOrDefault(wb => string.Equals(GetWorkbookKey(wb), selectedKey, StringComparison.OrdinalIgnoreCase));

                if (targetWorkbook == null)
                {
                    ShowWarning("Failed to locate selected workbook.");
                    return false;
                }

                // The inner finally releases the target even when the copy or save throws, before
                // the outer catch reports the error.
                try
                {
                    CopySheetIntoWorkbook(currentSheet, targetWorkbook, position);
                    targetWorkbook.Save();
                    ShowInfo("Sheet copied successfully.");
                    success = true;
                }
                finally
                {
                    ReleaseComObject(targetWorkbook);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                success = false;
            }
            finally
            {
                ReleaseComObject(currentSheet);
                ReleaseComObject(sourceWorkbook);
                ReleaseComObject(excelApp);
            }

            return success;
        }

        /// <summary>
        /// Anything other than "First" is treated as "Last". Each reference sheet is released as
        /// soon as the copy using it is done, because callers never see it.
        /// </summary>
        private void CopySheetIntoWorkbook(InteropExcel.Worksheet currentSheet, InteropExcel.Workbook targetWorkbook, string position)
        {
            if (position == "First")
            {
                // The reference is any kind of sheet, so a chart sheet serves too.
                var reference = targetWorkbook.Sheets[1];
                currentSheet.Copy(Before: reference);
                ReleaseComObject(reference);
            }
            else
            {
                int lastIndex = targetWorkbook.Sheets.Count;
                var reference = targetWorkbook.Sheets[lastIndex];
                currentSheet.Copy(After: reference);
                ReleaseComObject(reference);
            }
        }

        /// <summary>
        /// Copies the active sheet into a new unsaved workbook and leaves that workbook shown and
        /// active for the user to work with.
        /// </summary>
        private bool CopySheetToNewWorkbook()
        {
            InteropExcel.Application excelApp = null;
            InteropExcel.Workbook originalWorkbook = null;
            InteropExcel.Workbook newWorkbook = null;
            InteropExcel.Worksheet currentSheet = null;
            bool success = false;

            try
            {
                excelApp = GetExcelApplication();
                if (excelApp == null) return false;

                originalWorkbook = excelApp.ActiveWorkbook;
                if (originalWorkbook == null)
                {
                    ShowWarning("No active workbook found.");
                    return false;
                }

                currentSheet = excelApp.ActiveSheet as InteropExcel.Worksheet;
                if (currentSheet == null)
                {
                    ShowWarning("No active worksheet found.");
                    return false;
                }

                currentSheet.Copy();
                newWorkbook = excelApp.ActiveWorkbook;
                // Set explicitly, so the new workbook is shown and active when the method returns.
                newWorkbook.Windows[1].Visible = true;
                newWorkbook.Activate();
                ShowInfo("Sheet copied to new workbook.");
                success = true;
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                success = false;
            }
            finally
            {
                ReleaseComObject(currentSheet);
                ReleaseComObject(newWorkbook);
                ReleaseComObject(originalWorkbook);
                ReleaseComObject(excelApp);
            }

            return success;
        }

        /// <summary>
        /// Attaches to an Excel instance that is already running and never starts one. When no
        /// instance is registered, GetActiveObject throws COMException; this returns null after a
        /// warning, and the caller just returns false.
        /// </summary>
        private InteropExcel.Application GetExcelApplication()
        {
            try
            {
                return (InteropExcel.Application)Marshal.GetActiveObject("Excel.Application");
            }
            catch (COMException)
            {
                ShowWarning("Excel application is not running.");
                return null;
            }
        }

        /// <summary>
        /// Gives the identity used to match workbooks: the full path when FullName is non-empty,
        /// otherwise the bare name. A null workbook gives the empty string.
        /// </summary>
        private static string GetWorkbookKey(InteropExcel.Workbook workbook)
        {
            if (workbook == null) return string.Empty;
            if (!string.IsNullOrEmpty(workbook.FullName))
            {
                return workbook.FullName;
            }

            return workbook.Name;
        }

        /// <summary>
        /// A workbook counts as visible if any of its windows is visible, and one with no windows
        /// counts as hidden. Each window reference is released as soon as its Visible flag has been
        /// read.
        /// </summary>
        private static bool WorkbookVisible(InteropExcel.Workbook workbook)
        {
            foreach (InteropExcel.Window window in workbook.Windows)
            {
                bool visible = window.Visible;
                Marshal.ReleaseComObject(window);
                if (visible)
                {
                    return true;
                }
            }

            return false;
        }

        private void ShowInfo(string message)
        {
            // Invoking through the Dispatcher keeps the message box on the UI thread; called from
            // that thread, it simply runs synchronously.
            this.Dispatcher.Invoke(() =>
                MessageBox.Show(this, message, "Copy Sheet", MessageBoxButton.OK, MessageBoxImage.Information));
        }

        private void ShowWarning(string message)
        {
            this.Dispatcher.Invoke(() =>
                MessageBox.Show(this, message, "Copy Sheet", MessageBoxButton.OK, MessageBoxImage.Warning));
        }

        private void ShowError(string message)
        {
            this.Dispatcher.Invoke(() =>
                MessageBox.Show(this, message, "Copy Sheet", MessageBoxButton.OK, MessageBoxImage.Error));
        }

        /// <summary>
        /// Null and non-COM objects are skipped, so callers can pass variables that were never
        /// assigned.
        /// </summary>
        private void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// Maps a save path to an Excel file format by extension, ignoring case. For example
        /// "Report.XLSX" gives ".xlsx" and so xlOpenXMLWorkbook; any other extension, or none,
        /// gives null, which the caller reports as an invalid extension.
        /// </summary>
        private InteropExcel.XlFileFormat? GetFileFormatFromExtension(string path)
        {
            var extension = Path.GetExtension(path).ToLowerInvariant();
            switch (extension)
            {
                case ".xlsx":
                    return InteropExcel.XlFileFormat.xlOpenXMLWorkbook;
                case ".xlsm":
                    return InteropExcel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                case ".xls":
                    return InteropExcel.XlFileFormat.xlWorkbookNormal;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Escape closes the window and marks the key handled. When no DialogResult has been set, a
        /// modal ShowDialog then returns false, the same as Cancel.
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
    }
}
