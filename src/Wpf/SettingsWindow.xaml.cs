/*
 * Edits three per-user registry settings: two template folder paths and a keep-open flag. On load,
 * the values fill an original copy and a pending copy. The browse buttons and the checkbox change
 * only the pending copy. Save writes the pending copy and makes it the new original, while every
 * other close asks before discarding a difference. Shortcuts are reinitialized through
 * AddinModule.CurrentInstance when this window or the shortcuts form closes.
 */
using System;
using AddinExpress.MSO;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using getTemplatesList.Forms;

namespace getTemplatesList.Wpf
{
    public partial class SettingsWindow : System.Windows.Window
    {
        private const string RegistryPath = @"Software\RenmeTix\Settings";
        private const string DefaultPathKey = "Default Path";
        private const string AlternativePathKey = "Alternative Path";
        private const string KeepFormOpenKey = "Keep Form Open";

        /// <summary>
        /// Values as last read from or written to the registry; HasChanges compares the pending
        /// values below against these.
        /// </summary>
        private string originalDefaultPath;
        private string originalAlternativePath;
        private bool originalKeepOpen;

        private string newDefaultPath;
        private string newAlternativePath;
        private bool newKeepOpen;

        /// <summary>
        /// Set while LoadSettings fills the controls, so the checkbox events raised by that
        /// assignment are ignored.
        /// </summary>
        private bool suppressChangeHandling;
        /// <summary>
        /// Set by the Cancel button once the user has agreed to discard changes, so the Closing
        /// handler does not ask a second time.
        /// </summary>
        private bool allowSilentClose;

        public SettingsWindow()
        {
            InitializeComponent();
            Loaded += SettingsWindow_Loaded;
            Closing += SettingsWindow_Closing;
            Closed += SettingsWindow_Closed;
        }

        private void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            // CreateSubKey opens the key, or creates it if missing, so a first run reads the
            // defaults: empty paths, and "FALSE", which parses to false. bool.TryParse ignores
            // case, so the "True" or "False" that Save writes reads back correctly.
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                // A value stored as a non-string registry type comes back null here; the display
                // code and HasChanges treat null as empty.
                originalDefaultPath = key.GetValue(DefaultPathKey, string.Empty) as string;
                originalAlternativePath = key.GetValue(AlternativePathKey, string.Empty) as string;
                bool keepOpenValue;
                originalKeepOpen = bool.TryParse(key.GetValue(KeepFormOpenKey, "FALSE").ToString(), out keepOpenValue) && keepOpenValue;
            }

            suppressChangeHandling = true;
            newDefaultPath = originalDefaultPath;
            newAlternativePath = originalAlternativePath;
            newKeepOpen = originalKeepOpen;

            PrimaryPathText.Text = string.IsNullOrEmpty(newDefaultPath) ? "(not set)" : newDefaultPath;
            SecondaryPathText.Text = string.IsNullOrEmpty(newAlternativePath) ? "(not set)" : newAlternativePath;
            KeepOpenCheckBox.IsChecked = newKeepOpen;
            suppressChangeHandling = false;
        }

        private void BrowsePrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select the default templates folder";
                // The dialog opens at the pending path if there is one; cancelling it leaves both
                // the pending value and the label unchanged.
                if (!string.IsNullOrEmpty(newDefaultPath))
                {
                    dialog.SelectedPath = newDefaultPath;
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    newDefaultPath = dialog.SelectedPath;
                    PrimaryPathText.Text = newDefaultPath;
                }
            }
        }

        private void BrowseSecondaryButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select the alternative templates folder";
                if (!string.IsNullOrEmpty(newAlternativePath))
                {
                    dialog.SelectedPath = newAlternativePath;
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    newAlternativePath = dialog.SelectedPath;
                    SecondaryPathText.Text = newAlternativePath;
                }
            }
        }

        private void KeepOpenCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (suppressChangeHandling)
            {
                return;
            }

            newKeepOpen = KeepOpenCheckBox.IsChecked == true;
        }

        private void ManageShortcutsButton_Click(object sender, RoutedEventArgs e)
        {
            Hide();

            // This window is hidden rather than closed while the shortcuts form runs non-modally.
            // That form's FormClosed handler re-enables and reinitializes shortcuts, then shows
            // and activates this window again.
            var shortcutsManagement = new shortcutsManagement(null);
            shortcutsManagement.FormClosed += (s, args) =>
            {
                Dispatcher.Invoke(() =>
                {
                    AddinModule.CurrentInstance?.EnableAllShortcuts();
                    AddinModule.CurrentInstance?.InitializeShortcuts();
                    Show();
                    Activate();
                });
            };

            shortcutsManagement.Show();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue(DefaultPathKey, newDefaultPath ?? string.Empty);
                key.SetValue(AlternativePathKey, newAlternativePath ?? string.Empty);
                key.SetValue(KeepFormOpenKey, newKeepOpen.ToString());
            }

            // The originals are updated before Close, so the Closing handler finds no changes and
            // closes without prompting.
            originalDefaultPath = newDefaultPath;
            originalAlternativePath = newAlternativePath;
            originalKeepOpen = newKeepOpen;

            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (HasChanges())
            {
                var result = System.Windows.MessageBox.Show(
                    this,
                    "You have unsaved changes. Do you want to discard them?",
                    "Unsaved changes",
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }

                // Reached only after the user confirms; choosing Cancel in the prompt returns
                // earlier and keeps the window open.
                allowSilentClose = true;
            }

            Close();
        }

        private void SettingsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!allowSilentClose && HasChanges())
            {
                var result = System.Windows.MessageBox.Show(
                    this,
                    "You have unsaved changes. Do you want to discard them?",
                    "Unsaved changes",
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Cleared so that the flag covers only the one close started by the Cancel button.
            if (allowSilentClose)
            {
                allowSilentClose = false;
            }
        }

        private bool HasChanges()
        {
            // Paths compare case-insensitively, so changing C:\Templates to c:\templates is not a
            // change, and null counts as equal to empty.
            return !string.Equals(originalDefaultPath ?? string.Empty, newDefaultPath ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(originalAlternativePath ?? string.Empty, newAlternativePath ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                || originalKeepOpen != newKeepOpen;
        }

        private void SettingsWindow_Closed(object sender, EventArgs e)
        {
            // Runs after every close, whether the settings were saved or discarded.
            AddinModule.CurrentInstance?.InitializeShortcuts();
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Escape goes through Close, so the unsaved-changes prompt in the Closing handler
            // still applies.
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }
    }
}
