/*
 * Modal WPF dialog that lists workbook options and reports the chosen option's Key. Select stores
 * the key and sets DialogResult true, while Cancel sets it false. Either setting closes a window
 * shown with ShowDialog, so callers read SelectedWorkbookKey after ShowDialog returns true.
 */
using System.Collections.Generic;
using System.Windows;

namespace getTemplatesList.Wpf.Dialogs
{
    public partial class OpenWorkbookSelectionWindow : Window
    {
        /// <summary>
        /// Stays null unless Select runs with an item selected.
        /// </summary>
        public string SelectedWorkbookKey { get; private set; }

        public OpenWorkbookSelectionWindow(IEnumerable<WorkbookOption> options)
        {
            InitializeComponent();
            this.WorkbookListBox.ItemsSource = options;
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = this.WorkbookListBox.SelectedItem as WorkbookOption;
            // With no selection, the as cast yields null, so the dialog stays open and shows a
            // message.
            if (selected != null)
            {
                this.SelectedWorkbookKey = selected.Key;
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(this, "Select a workbook first.", "Copy Sheet",
                                MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedWorkbookKey is left as it was, null unless an earlier Select set it.
            this.DialogResult = false;
        }
    }
}
