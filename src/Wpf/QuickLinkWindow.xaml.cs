/*
 * A WPF dialog lets the user pick two cells by clicking in Excel and then adds hyperlinks between
 * them, either as cell text or as arrow shapes. After the window loads it subscribes to Excel's
 * SheetSelectionChange, and each selection is stored as the first or second cell depending on two
 * stage flags. SelectButton moves from the first-cell stage to the second. In the second stage it
 * calls CreateLinkBetweenCells, which reads the radio buttons to choose a one-way link in either
 * direction or links both ways. The returned LinkCreationResult decides whether the window closes,
 * resets or stays on the second stage, and closing unsubscribes from Excel.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using getTemplatesList.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Threading;

namespace getTemplatesList.Wpf
{
    public partial class QuickLinkWindow : System.Windows.Window
    {
        /// <summary>
        /// Raised only after links were created successfully, just before the window closes.
        /// </summary>
        public event EventHandler LinkCreationCompleted;
        /// <summary>
        /// Outcome of a link attempt; SelectButton_Click closes on Success, resets to the first
        /// stage on Cancelled and stays on the second stage on Failure.
        /// </summary>
        private enum LinkCreationResult
        {
            Cancelled,
            Failure,
            Success
        }

        private Microsoft.Office.Interop.Excel.Application _excelApp;
        /// <summary>
        /// Stage flags: only one of these is set at a time by the shown code, and they decide where
        /// a new Excel selection is stored.
        /// </summary>
        private bool _isSelectingFirst = true;
        private bool _isSelectingSecond = false;
        /// <summary>
        /// Keeps the Excel event from being subscribed or unsubscribed twice.
        /// </summary>
        private bool _attached = false;
        /// <summary>
        /// A sheet name paired with a relative A1 address; null means that cell has not been picked
        /// yet.
        /// </summary>
        private string _firstSheet;
        private string _firstAddress;
        private string _secondSheet;
        private string _secondAddress;

        public QuickLinkWindow()
        {
            InitializeComponent();
            Loaded += QuickLinkWindow_Loaded;
            Closing += QuickLinkWindow_Closing;
            // Runs after InitializeComponent so the named controls exist when their labels and
            // radios are reset.
            ResetSelectionState();
        }

        /// <summary>
        /// Returns an existing instance to the first-cell stage with both picks cleared.
        /// </summary>
        public void ResetForReuse()
        {
            ResetSelectionState();
        }

        private void QuickLinkWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Attaching is posted at Background priority so it runs after loading finishes, and
            // the error box can use this window as owner.
            this.Dispatcher.BeginInvoke((Action)AttachToExcel, DispatcherPriority.Background);
        }

        private void QuickLinkWindow_Closing(object sender, CancelEventArgs e)
        {
            DetachFromExcel();
        }

        private void AttachToExcel()
        {
            if (_attached) return;

            // Null when there is no add-in instance or no Excel application; the dialog then
            // reports the error and closes itself.
            _excelApp = AddinModule.CurrentInstance?.ExcelApp;
            if (_excelApp == null)
            {
                System.Windows.MessageBox.Show(this, "Unable to access Excel instance.", "Quick Link", MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
                return;
            }

            _excelApp.SheetSelectionChange += ExcelApp_SheetSelectionChange;
            _attached = true;
        }

        private void DetachFromExcel()
        {
            if (!_attached) return;

            // Unsubscribing on Closing stops Excel selection events from reaching a closed window.
            _excelApp.SheetSelectionChange -= ExcelApp_SheetSelectionChange;
            _attached = false;
        }

        // Handler matching the SheetSelectionChange event
        private void ExcelApp_SheetSelectionChange(object sh, Excel.Range target)
        {
            if (target == null) return;
            // With no worksheet the name is empty, which UpdateButtonState treats as "no
            // selection" and keeps the button disabled.
            var sheetName = target.Worksheet?.Name ?? string.Empty;
            // Relative A1 form without dollar signs, for example B2, or B2:C4 for a multi-cell
            // selection.
            var address = target.Address[false, false, Excel.XlReferenceStyle.xlA1];
            // Invoke runs the update on the window's dispatcher thread, because WPF controls may
            // only be changed there.
            Dispatcher.Invoke(() =>
            {
                // A later selection in the same stage overwrites the earlier one.
                if (_isSelectingFirst)
                {
                    _firstSheet = sheetName;
                    _firstAddress = address;
                    FirstCellText.Text = $"First cell: {sheetName}!{address}";
                }
                else if (_isSelectingSecond)
                {
                    _secondSheet = sheetName;
                    _secondAddress = address;
                    SecondCellText.Text = $"Second cell: {sheetName}!{address}";
                }
                UpdateButtonState();
            });
        }

        /// <summary>
        /// The button caption follows the stage, and the button stays disabled until the current
        /// stage has a sheet name.
        /// </summary>
        private void UpdateButtonState()
        {
            if (_isSelectingFirst)
            {
                SelectButton.Content = "Select first cell";
                SelectButton.IsEnabled = !string.IsNullOrEmpty(_firstSheet);
            }
            else if (_isSelectingSecond)
            {
                SelectButton.Content = "Create link";
                SelectButton.IsEnabled = !string.IsNullOrEmpty(_secondSheet);
            }
        }

        /// <summary>
        /// Clears both picks and restores the default radios, which are a link to the first cell
        /// shown as text.
        /// </summary>
        private void ResetSelectionState()
        {
            _isSelectingFirst = true;
            _isSelectingSecond = false;
            _firstSheet = null;
            _firstAddress = null;
            _secondSheet = null;
            _secondAddress = null;

            if (FirstCellText != null)
            {
                FirstCellText.Text = "First cell: not selected";
            }
            if (SecondCellText != null)
            {
                SecondCellText.Text = "Second cell: not selected";
            }
            if (ToFirstRadio != null)
            {
                ToFirstRadio.IsChecked = true;
            }
            if (DisplayTextRadio != null)
            {
                DisplayTextRadio.IsChecked = true;
            }

            UpdateButtonState();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (_isSelectingFirst)
            {
                if (string.IsNullOrEmpty(_firstSheet))
                {
                    System.Windows.MessageBox.Show(this, "Please select a cell first.", "Quick Link", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Entering the second stage clears any earlier second pick, so a stale cell cannot
                // be linked.
                _isSelectingFirst = false;
                _isSelectingSecond = true;
                _secondSheet = null;
                _secondAddress = null;
                SecondCellText.Text = "Second cell: not selected";
                UpdateButtonState();
                // Brings the dialog forward again after the user has been clicking in Excel.
                Activate();
            }
            else if (_isSelectingSecond)
            {
                if (string.IsNullOrEmpty(_secondSheet))
                {
                    System.Windows.MessageBox.Show(this, "Please select a second cell.", "Quick Link", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                var result = CreateLinkBetweenCells();
                if (result == LinkCreationResult.Success)
                {
                    System.Windows.MessageBox.Show(this, "Link(s) created successfully.", "Quick Link", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Topmost is cleared before the completion handlers run and the window closes.
                    Topmost = false;
                    LinkCreationCompleted?.Invoke(this, EventArgs.Empty);
                    Close();
                }
                else if (result == LinkCreationResult.Cancelled)
                {
                    // Prompt was cancelled by the user; keep the dialog open so they can choose another link target
                    ResetSelectionState();
                    Activate();
                }
                else
                {
                    // On failure both picks are kept, so the user can retry or choose another
                    // second cell.
                    _isSelectingSecond = true;
                    UpdateButtonState();
                    Activate();
                }
            }
        }

        private LinkCreationResult CreateLinkBetweenCells()
        {
            try
            {
                // Sheets are looked up by name through the application's Worksheets; a lookup that
                // throws is caught below and reported as Failure.
                var sheet1 = _excelApp.Worksheets[_firstSheet] as Worksheet;
                var sheet2 = _excelApp.Worksheets[_secondSheet] as Worksheet;
                var cell1 = sheet1?.Range[_firstAddress];
                var cell2 = sheet2?.Range[_secondAddress];

                if (sheet1 == null || sheet2 == null || cell1 == null || cell2 == null)
                {
                    System.Windows.MessageBox.Show(this, "Invalid cell selection.", "Quick Link", MessageBoxButton.OK, MessageBoxImage.Error);
                    return LinkCreationResult.Failure;
                }

                bool useArrow = DisplayArrowRadio.IsChecked == true;

                // "To first" puts the link in the second cell pointing at the first, "to second"
                // does the reverse, and any other choice links both ways.
                if (ToFirstRadio.IsChecked == true)
                {
                    return CreateSingleLink(sheet2, cell2, _firstSheet, _firstAddress, useArrow);
                }
                else if (ToSecondRadio.IsChecked == true)
                {
                    return CreateSingleLink(sheet1, cell1, _secondSheet, _secondAddress, useArrow);
                }
                else
                {
                    return CreateBidirectionalLink(sheet1, cell1, sheet2, cell2, useArrow);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(this, ex.Message, "Quick Link", MessageBoxButton.OK, MessageBoxImage.Error);
                return LinkCreationResult.Failure;
            }
        }

        private LinkCreationResult CreateSingleLink(Worksheet sourceSheet, Excel.Range sourceCell, string targetSheet, string targetAddress, bool useArrow)
        {
            if (useArrow)
            {
                return TryInsertLinkArrowAtCell(sourceSheet, sourceCell, targetSheet, targetAddress)
                    ? LinkCreationResult.Success
                    : LinkCreationResult.Failure;
            }

            var target = $"{targetSheet}!{targetAddress}";
            // Null from the prompt means cancel; blank text falls back to the target, for example
            // "Sheet1!B2".
            var linkText = PromptForLinkText(target, reactivateAfterPrompt: true);
            if (linkText == null)
            {
                return LinkCreationResult.Cancelled;
            }

            if (string.IsNullOrWhiteSpace(linkText))
            {
                linkText = target;
            }

            return TryInsertTextLink(sourceSheet, sourceCell, targetSheet, targetAddress, linkText)
                ? LinkCreationResult.Success
                : LinkCreationResult.Failure;
        }

        private LinkCreationResult CreateBidirectionalLink(Worksheet firstSheet, Excel.Range firstCell, Worksheet secondSheet, Excel.Range secondCell, bool useArrow)
        {
            if (useArrow)
            {
                // Both arrows are attempted even if the first fails, so one arrow can remain when
                // the result is Failure.
                bool first = TryInsertLinkArrowAtCell(firstSheet, firstCell, _secondSheet, _secondAddress);
                bool second = TryInsertLinkArrowAtCell(secondSheet, secondCell, _firstSheet, _firstAddress);
                return first && second
                    ? LinkCreationResult.Success
                    : LinkCreationResult.Failure;
            }

            string linkText1 = $"{secondSheet.Name}!{_secondAddress}";
            string linkText2 = $"{firstSheet.Name}!{_firstAddress}";
            // The first prompt skips reactivation because a second prompt follows at once; on
            // cancel Topmost is set back on explicitly.
            string text1 = PromptForLinkText(linkText1, reactivateAfterPrompt: false);
            if (text1 == null)
            {
                Topmost = true;
                return LinkCreationResult.Cancelled;
            }
            if (string.IsNullOrWhiteSpace(text1)) text1 = linkText1;
            string text2 = PromptForLinkText(linkText2);
            if (text2 == null)
            {
                Topmost = true;
                return LinkCreationResult.Cancelled;
            }
            if (string.IsNullOrWhiteSpace(text2)) text2 = linkText2;

            // The second link is tried only if the first succeeded; a first link already written
            // stays when the second fails.
            bool firstOk = TryInsertTextLink(firstSheet, firstCell, _secondSheet, _secondAddress, text1);
            if (!firstOk)
            {
                return LinkCreationResult.Failure;
            }
            return TryInsertTextLink(secondSheet, secondCell, _firstSheet, _firstAddress, text2)
                ? LinkCreationResult.Success
                : LinkCreationResult.Failure;
        }

        private bool TryInsertTextLink(Worksheet sheet, Excel.Range cell, string targetSheetName, string targetCellAddress, string linkText)
        {
            try
            {
                // Writing the link text replaces whatever the cell held.
                cell.Value = linkText;
                // An empty address makes this a link within the workbook. Quoting lets sheet names
                // with spaces resolve, e.g. 'My Sheet'!B2; an apostrophe in the name is doubled.
                sheet.Hyperlinks.Add(cell, "", $"'{targetSheetName.Replace("'", "''")}'!{targetCellAddress}");
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(this, ex.Message, "Quick Link", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        private bool TryInsertLinkArrowAtCell(Worksheet sheet, Excel.Range cell, string targetSheetName, string targetCellAddress)
        {
            Excel.Shape shape = null;
            try
            {
                // The arrow is 60% of the cell's size and centred in it: for a cell at left 48 and
                // width 64, the shape is 38.4 wide at left 48 + (64 − 38.4) / 2 = 60.8.
                double cellLeft = (double)cell.Left;
                double cellTop = (double)cell.Top;
                double cellWidth = (double)cell.Width;
                double cellHeight = (double)cell.Height;

                double shapeWidth = cellWidth * 0.6;
                double shapeHeight = cellHeight * 0.6;
                double left = cellLeft + (cellWidth - shapeWidth) / 2.0;
                double top = cellTop + (cellHeight - shapeHeight) / 2.0;

                shape = sheet.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrow, (float)left, (float)top, (float)shapeWidth, (float)shapeHeight);
                // The hyperlink is attached to the shape, so clicking the arrow jumps to the
                // target cell.
                sheet.Hyperlinks.Add(shape, "", $"'{targetSheetName.Replace("'", "''")}'!{targetCellAddress}");
                shape.Fill.ForeColor.RGB = ColorTranslator.ToOle(System.Drawing.Color.LightBlue);
                shape.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                // Free floating means the arrow does not move or resize with the cells beneath it.
                shape.Placement = Excel.XlPlacement.xlFreeFloating;
                shape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(this, ex.Message, "Quick Link", MessageBoxButton.OK, MessageBoxImage.Error);
                // Removes a shape that was added before the failure, so no arrow without a link is
                // left behind.
                shape?.Delete();
                return false;
            }
        }

        /// <summary>
        /// Topmost is dropped so the prompt can appear above this window, and the finally block
        /// restores it even if the prompt throws. The reactivation is posted at Input priority so
        /// it runs after the prompt has closed.
        /// </summary>
        private string PromptForLinkText(string defaultText, bool reactivateAfterPrompt = true)
        {
            var wasTopmost = Topmost;
            try
            {
                Topmost = false;
                return Prompt.ShowDialog("Enter link text", "Quick Link", defaultText);
            }
            finally
            {
                Topmost = wasTopmost;
                if (wasTopmost && reactivateAfterPrompt)
                {
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        Activate();
                        Topmost = true;
                    }), DispatcherPriority.Input);
                }
            }
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the dialog from anywhere in the window, and the key is marked handled.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
