/*
 * Exports the active Excel workbook, active sheet or current selection to PDF, then saves it
 * through a file dialog, attaches it to an Outlook draft, or both. The Confirm handler requires at
 * least one delivery option, picks a generator delegate through GetSelectedGenerator and passes it
 * to SavePdf and/or EmailPdf. Each of those attaches to the running Excel instance on its own. A
 * generator writes the PDF to a temporary path and returns that path, or shows a message and
 * returns an empty string, which callers treat as failure. Whether the window closes after a
 * confirm depends on a "Keep Form Open" registry value read when the window loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace getTemplatesList.Wpf
{
    public partial class PdfExportWindow : Window
    {
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds the settings; LoadRegistry opens it writable
        /// so it can store a default value.
        /// </summary>
        private const string SettingsRegistryPath = @"SOFTWARE\RenmeTix\Settings";
        private const string KeepFormOpenValue = "Keep Form Open";
        /// <summary>
        /// Set only by LoadRegistry and false until then; ConfirmButton_Click reads it to decide
        /// whether to close.
        /// </summary>
        private bool keepFormOpen;

        public PdfExportWindow()
        {
            InitializeComponent();
            // The setting is read once the window has loaded, before the user can press Confirm.
            this.Loaded += PdfExportWindow_Loaded;
        }

        private void PdfExportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LoadRegistry();
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // GetValueOrDefault turns an indeterminate (null) check state into false, so a box
            // counts only when it is plainly checked; with neither checked the window stays open.
            if (!SavePdfCheckBox.IsChecked.GetValueOrDefault()
                && !EmailPdfCheckBox.IsChecked.GetValueOrDefault())
            {
                MessageBox.Show(
                    this,
                    "Please choose at least one delivery option (Save and/or Email).",
                    "Export As PDF",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk
                );
                return;
            }

            try
            {
                // When both boxes are checked, Save runs before Email, and each builds its own
                // PDF, so the export runs twice. SavePdf and EmailPdf catch and report their own
                // exceptions, so their failures seldom reach the catch below, and the window still
                // closes unless keepFormOpen is set.
                if (SavePdfCheckBox.IsChecked.GetValueOrDefault())
                {
                    ExportAndSave();
                }

                if (EmailPdfCheckBox.IsChecked.GetValueOrDefault())
                {
                    ExportAndEmail();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    "Failed to export PDF: " + ex.Message,
                    "Export As PDF",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                );
                return;
            }

            // Depending on setting, either close or keep form open
            if (!keepFormOpen)
            {
                // Reached after the delivery calls return, even if they reported a failure or were
                // cancelled.
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // Picks the selected export generator and passes it on to the save or email function
        private void ExportAndSave()
        {
            var generator = GetSelectedGenerator();
            SavePdf(generator);
        }

        private void ExportAndEmail()
        {
            var generator = GetSelectedGenerator();
            EmailPdf(generator);
        }

        /// <summary>
        /// Selection takes precedence over Sheet, and with neither radio checked the whole workbook
        /// is exported. SavePdf and EmailPdf compare the returned delegate's method name with
        /// nameof of these methods to choose a default file name.
        /// </summary>
        private Func<Excel._Workbook, string> GetSelectedGenerator()
        {
            if (SelectionRadio.IsChecked.GetValueOrDefault())
                return GetPdfFromSelection;
            else if (SheetRadio.IsChecked.GetValueOrDefault())
                return GetPdfFromSheet;
            return GetPdfFromWorkbook;
        }

        private void LoadRegistry()
        {
            // Opens the key writable, or creates it when it is missing; the null-conditional calls
            // below leave keepFormOpen false if both return null.
            using (var regKey = (Registry.CurrentUser.OpenSubKey(SettingsRegistryPath, true) ?? Registry.CurrentUser.CreateSubKey(SettingsRegistryPath)))
            {
                var value = regKey?.GetValue(KeepFormOpenValue);

                // A missing value is written back as "FALSE", so the setting exists for later
                // editing.
                if (value == null)
                {
                    regKey?.SetValue(KeepFormOpenValue, "FALSE");
                    keepFormOpen = false;
                }
                else
                {
                    // Only the text TRUE in any letter case enables it; for example "true" gives
                    // true, while "1", "yes" or a DWORD of 1 (whose ToString is "1") give false.
                    keepFormOpen = string.Equals(value.ToString(), "TRUE", StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>
        /// Asks for an attachment name until it gets a non-blank one or the user gives up, builds
        /// the PDF, moves it into the temp folder under that name so the attachment carries it,
        /// opens an Outlook draft with the file attached, then deletes the file.
        /// </summary>
        private void EmailPdf(Func<Excel._Workbook, string> generatePdf)
        {
            try
            {
                // GetActiveObject throws a COMException when no Excel instance is running; the
                // outer catch reports it.
                var excel = (Excel.Application)Marshal.GetActiveObject("Excel.Application");
                var workbook = excel?.ActiveWorkbook;
                if (workbook == null)
                {
                    MessageBox.Show(this, "No active workbook found.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // Default name logic
                string defaultName;
                // For a workbook export, "Report.xlsx" gives the default name "Report"; a sheet
                // export uses the active sheet name.
                if (generatePdf.Method.Name == nameof(GetPdfFromWorkbook))
                {
                    defaultName = Path.GetFileNameWithoutExtension(workbook.Name);
                }
                else if (generatePdf.Method.Name == nameof(GetPdfFromSheet))
                {
                    defaultName = ((Excel._Worksheet)excel.ActiveSheet).Name;
                }
                else
                {
                    var activeSheet = (Excel.Worksheet)excel.ActiveSheet;
                    var selection = excel.Selection as Excel.Range;
                    // The address is relative A1 style without dollar signs, e.g. cell B2 on
                    // Sheet1 gives the default name "Sheet1_B2"; with no range selected
                    // "Selection" is used. A file name cannot hold the colon of a range, so
                    // B2:D5 gives "Sheet1_B2-D5".
                    var selectionAddress = selection?.Address[false, false, Excel.XlReferenceStyle.xlA1] ?? "Selection";
                    defaultName = $"{activeSheet.Name}_{selectionAddress.Replace(':', '-')}";
                }

                // Prompt loop for a valid PDF attachment name
                while (true)
                {
                    var pdfName = getTemplatesList.Forms.Prompt.ShowDialog(
                        "Enter a name for the PDF attachment:",
                        "PDF Attachment Name",
                        defaultName
                    );

                    // Yes shows the prompt again; No leaves without building any PDF.
                    if (string.IsNullOrWhiteSpace(pdfName))
                    {
                        var result = MessageBox.Show(this,
                            "Attachment name cannot be empty. Try again?",
                            "Export As PDF",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);
                        if (result == MessageBoxResult.No) return;
                        continue;
                    }

                    // Build the attachment path in the temp directory
                    string tempPath = Path.GetTempPath();
                    // A name such as "Q1 Summary" becomes "Q1 Summary.pdf" in the user's temp
                    // folder. The name is used as typed, so characters not allowed in a path make
                    // a call throw, which the outer catch reports.
                    string fixedPath = Path.Combine(tempPath, pdfName + ".pdf");

                    // File.Move does not overwrite, so an earlier file with the same name is
                    // removed first.
                    if (File.Exists(fixedPath))
                    {
                        File.Delete(fixedPath);
                    }

                    // The generator runs only after a valid name is given. On failure it has
                    // already shown its own message, and a second, general message follows here.
                    var tempFile = generatePdf(workbook);
                    if (string.IsNullOrEmpty(tempFile))
                    {
                        MessageBox.Show(this, "Failed to generate PDF.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // Move generated file (from a temp location) to the final path
                    File.Move(tempFile, fixedPath);

                    // Launch the Outlook draft with the friendly attachment name
                    Outlook.Application olApp;
                    try
                    {
                        // Reuses a running Outlook instance. When none is running, the catch
                        // creates a new one from the fixed class id and casts it.
                        olApp = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
                    }
                    catch (COMException)
                    {
                        var outlookType = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
                        olApp = (Outlook.Application)Activator.CreateInstance(outlookType);
                    }

                    dynamic mailItem = olApp.CreateItem(Outlook.OlItemType.olMailItem);
                    mailItem.Subject = "PDF Attachment";
                    mailItem.Body = "Please find the attached PDF.";
                    mailItem.Attachments.Add(fixedPath, Type.Missing, Type.Missing, Type.Missing);
                    // Passing true shows the draft modally, so this call returns only when the
                    // draft window closes, and the attachment file is deleted after that.
                    mailItem.Display(true);

                    // Cleanup (delete) the temporary PDF file
                    if (File.Exists(fixedPath))
                    {
                        File.Delete(fixedPath);
                    }

                    // One successful draft ends the prompt loop.
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to email PDF: " + ex.Message, "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Suggests a name, shows a save dialog, builds the PDF only after the user confirms, and
        /// copies it to the chosen path. Unlike EmailPdf, both sheet and selection exports default
        /// to the active sheet name.
        /// </summary>
        private void SavePdf(Func<Excel._Workbook, string> generatePdf)
        {
            try
            {
                var excel = (Excel.Application)Marshal.GetActiveObject("Excel.Application");
                var workbook = excel?.ActiveWorkbook;
                if (workbook == null)
                {
                    MessageBox.Show(this, "No active workbook found.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // For saving, default name logic
                string defaultName;
                if (generatePdf.Method.Name == nameof(GetPdfFromWorkbook))
                {
                    defaultName = Path.GetFileNameWithoutExtension(workbook.Name);
                }
                else
                {
                    defaultName = ((Excel._Worksheet)excel.ActiveSheet).Name;
                }

                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "PDF Files|*.pdf",
                    FileName = defaultName + ".pdf",
                    Title = "Save as PDF"
                };

                // A cancelled dialog (false or null) ends without building a PDF.
                if (saveFileDialog.ShowDialog(this).GetValueOrDefault())
                {
                    var tempFile = generatePdf(workbook);
                    if (string.IsNullOrEmpty(tempFile))
                    {
                        MessageBox.Show(this, "Failed to generate PDF.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // Copying with overwrite set, then deleting the temporary file, replaces any
                    // file already at the chosen path.
                    File.Copy(tempFile, saveFileDialog.FileName, true);
                    File.Delete(tempFile);

                    MessageBox.Show(this, "PDF saved successfully.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to save PDF: " + ex.Message, "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Exports only the current Excel selection and returns the PDF path, or an empty string
        /// after showing a message.
        /// </summary>
        private string GetPdfFromSelection(Excel._Workbook workbook)
        {
            Excel.Application excel = workbook.Application;
            Excel.Worksheet activeSheet = (Excel.Worksheet)excel.ActiveSheet;
            // The PDF path is derived from a fresh temporary file name by swapping the extension,
            // and Excel writes the PDF to that path. The empty file that reserved the name is
            // deleted at once.
            string tempFile = Path.GetTempFileName().Replace(".tmp", ".pdf");
            File.Delete(Path.ChangeExtension(tempFile, ".tmp"));

            // The "as" cast yields null when the selection is not a cell range, such as a selected
            // chart or shape, and that case takes the empty-or-invalid branch.
            var selection = excel.Selection as Excel.Range;
            // CountLarge, as a whole sheet holds more cells than an int counts.
            if (selection != null && Convert.ToInt64(selection.Cells.CountLarge) > 0)
            {
                try
                {
                    selection.ExportAsFixedFormat(
                        Excel.XlFixedFormatType.xlTypePDF,
                        tempFile,
                        Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    );
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Failed to generate PDF from selection: " + ex.Message, "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                    return string.Empty;
                }
            }
            else
            {
                MessageBox.Show(this, "The selected range is empty or invalid.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                return string.Empty;
            }
            return tempFile;
        }

        /// <summary>
        /// Exports the active worksheet and returns the PDF path, or an empty string after showing
        /// a message.
        /// </summary>
        private string GetPdfFromSheet(Excel._Workbook workbook)
        {
            Excel.Application excel = workbook.Application;
            Excel.Worksheet activeSheet = (Excel.Worksheet)excel.ActiveSheet;
            // The temp path is reserved in the same way as in GetPdfFromSelection: a .tmp name is
            // created, its .pdf twin is used, and the .tmp file is deleted.
            string tempFile = Path.GetTempFileName().Replace(".tmp", ".pdf");
            File.Delete(Path.ChangeExtension(tempFile, ".tmp"));

            // Exports only when the sheet's UsedRange reports cells; otherwise the empty-sheet
            // message is shown.
            if (activeSheet.UsedRange != null && activeSheet.UsedRange.Cells.Count > 0)
            {
                try
                {
                    activeSheet.ExportAsFixedFormat(
                        Excel.XlFixedFormatType.xlTypePDF,
                        tempFile,
                        Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    );
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Failed to generate PDF from sheet: " + ex.Message, "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                    return string.Empty;
                }
            }
            else
            {
                MessageBox.Show(this, "The active sheet is empty.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                return string.Empty;
            }
            return tempFile;
        }

        /// <summary>
        /// Checks that the workbook has sheets and that some worksheet holds data, then exports the
        /// whole workbook. It returns the PDF path, or an empty string after showing the matching
        /// message.
        /// </summary>
        private string GetPdfFromWorkbook(Excel._Workbook workbook)
        {
            string tempFile = Path.GetTempFileName().Replace(".tmp", ".pdf");
            File.Delete(Path.ChangeExtension(tempFile, ".tmp"));

            // Sheets counts chart sheets as well, so a workbook with only chart sheets passes this
            // check and then fails the data scan below.
            if (workbook.Sheets != null && workbook.Sheets.Count > 0)
            {
                bool hasData = false;
                // The scan stops at the first sheet with a used range; one such sheet is enough to
                // export the whole workbook. Chart sheets have no used range and are passed over.
                foreach (Excel.Worksheet sheet in workbook.Sheets.OfType<Excel.Worksheet>())
                {
                    if (sheet.UsedRange != null && sheet.UsedRange.Cells.Count > 0)
                    {
                        hasData = true;
                        break;
                    }
                }

                if (hasData)
                {
                    try
                    {
                        workbook.ExportAsFixedFormat(
                            Excel.XlFixedFormatType.xlTypePDF,
                            tempFile,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing
                        );
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, "Failed to generate PDF from workbook: " + ex.Message, "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                        return string.Empty;
                    }
                }
                else
                {
                    MessageBox.Show(this, "The workbook is empty.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                    return string.Empty;
                }
            }
            else
            {
                MessageBox.Show(this, "The workbook does not contain any sheets.", "Export As PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                return string.Empty;
            }
            return tempFile;
        }

        /// <summary>
        /// Escape closes the window just like Cancel. The preview event reaches the window before
        /// the focused control, and Handled stops the key from being processed further; the base
        /// handler still runs.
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
