/*
 * Builds the module's ribbon buttons and keyboard shortcuts and opens a window or a stored item
 * when one fires. The constructor puts every ribbon button into the shared components container
 * and subscribes to AddinStartupComplete, which Connect raises once the host attaches. On that
 * event the shortcuts are rebuilt from the registry. Ribbon handlers open WinForms windows without
 * an owner, or WPF windows owned by Excel's main window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using getTemplatesList.Forms;
using getTemplatesList.Wpf;
using Excel = Microsoft.Office.Interop.Excel;

namespace getTemplatesList
{
    /// <summary>
    /// The class Excel loads through Add-in Express. Each ribbon button opens one window, and each
    /// value under Software\MCUtil\Shortcuts becomes a keyboard shortcut that opens its item.
    /// WPF types appear only inside the ribbon handlers, so the module also loads where WPF is
    /// missing.
    /// </summary>
    public class AddinModule : ADXAddinModule
    {
        public AddinModule()
        {
            InitializeComponent();
            // Subscribing here, before the host calls Connect, means shortcuts are read only after
            // HostApplication is set.
            AddinStartupComplete += (sender, e) => InitializeShortcuts();
        }

        /// <summary>
        /// Null when the base constructor was last run for some other module type.
        /// </summary>
        public static new AddinModule CurrentInstance => ADXAddinModule.CurrentInstance as AddinModule;

        /// <summary>Excel's application object, or null when the host is not Excel.</summary>
        public Excel.Application ExcelApp => HostApplication as Excel.Application;

        /// <summary>
        /// Without Excel this is IntPtr.Zero, so WPF windows open with no owner.
        /// </summary>
        private IntPtr ExcelWindowHandle => ExcelApp != null ? new IntPtr(ExcelApp.Hwnd) : IntPtr.Zero;

        /// <summary>
        /// Drops the module's keyboard shortcuts and makes one for each stored shortcut.
        /// </summary>
        public void InitializeShortcuts()
        {
            // A snapshot is walked because Remove changes components.Components, which
            // KeyboardShortcuts reads. Calling this again therefore replaces shortcuts instead of
            // adding duplicates.
            foreach (ADXKeyboardShortcut shortcut in KeyboardShortcuts.ToList())
            {
                components.Remove(shortcut);
                shortcut.Dispose();
            }

            // ReadAll has already skipped values without three parts. An empty ShortcutKey still
            // yields a shortcut, but ProcessShortcut skips it.
            foreach (ShortcutInfo item in ShortcutInfo.ReadAll())
            {
                var shortcut = new ADXKeyboardShortcut(components) { ShortcutText = item.ShortcutKey };
                // Each lambda captures its own item, so every shortcut opens the entry it was made
                // from.
                shortcut.Action += sender => OpenShortcutItem(item);
            }
        }

        /// <summary>
        /// ProcessShortcut ignores shortcuts with Enabled false, so this restores all of them at
        /// once.
        /// </summary>
        public void EnableAllShortcuts()
        {
            foreach (ADXKeyboardShortcut shortcut in KeyboardShortcuts)
            {
                shortcut.Enabled = true;
            }
        }

        /// <summary>
        /// A Folder opens in Explorer; a File, or the command of an App, goes to the shell.
        /// </summary>
        private static void OpenShortcutItem(ShortcutInfo item)
        {
            // The comparison is case-sensitive, so a Type of "folder" falls through to the shell
            // path below.
            if (item.Type == "Folder")
            {
                if (Directory.Exists(item.Name))
                {
                    Process.Start("explorer.exe", item.Name);
                }
                else
                {
                    MessageBox.Show($"The folder could not be found at location:\n{item.Name}\n\nPlease verify the folder exists or remove its shortcut.", "Folder Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            // Only a File is checked for existence first. An App or any other Type goes straight
            // to the shell, where a failure is caught and reported.
            if (item.Type == "File" && !File.Exists(item.Name))
            {
                CustomMessageBox.Show(
                    $"The file could not be found at location:\n{item.Name}\n\nPlease verify the file exists or remove its shortcut.",
                    "File Not Found",
                    MessageBoxButtons.OK);
                return;
            }

            try
            {
                // Shell execution opens a document in its associated program rather than trying to
                // run it as an executable.
                Process.Start(new ProcessStartInfo(item.Name) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Failed to open {item.DisplayName}: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Ribbon Handlers
        /// <summary>
        /// The WinForms windows are modeless and unowned, so each click opens another instance.
        /// </summary>
        private void favoriteFoldersButton_OnClick(object sender, EventArgs e)
        {
            new favoriteFolders().Show();
        }

        private void favoritesListButton_OnClick(object sender, EventArgs e)
        {
            new favoritesList().Show();
        }

        private void fileFinderButton_OnClick(object sender, EventArgs e)
        {
            new fileFinder().Show();
        }

        private void quickFilesButton_OnClick(object sender, EventArgs e)
        {
            new quickFiles().Show();
        }

        private void pageSetupManagementButton_OnClick(object sender, EventArgs e)
        {
            new pageSetupManagement().Show();
        }

        private void settingsButton_OnClick(object sender, EventArgs e)
        {
            // Shown modeless: the window hides and shows itself around shortcut management.
            WpfAppHost.Show(new SettingsWindow(), ExcelWindowHandle);
        }

        private void quickTabButton_OnClick(object sender, EventArgs e)
        {
            // ShowDialog blocks this handler until the window closes.
            WpfAppHost.ShowDialog(new QuickTabWindow(), ExcelWindowHandle);
        }

        private void quickHeaderButton_OnClick(object sender, EventArgs e)
        {
            WpfAppHost.ShowDialog(new QuickHeaderWindow(), ExcelWindowHandle);
        }

        private void quickLinkButton_OnClick(object sender, EventArgs e)
        {
            // Modeless and topmost, so the user can pick cells in Excel while it stays in view.
            WpfAppHost.Show(new QuickLinkWindow { Topmost = true }, ExcelWindowHandle);
        }

        private void sheetCopyButton_OnClick(object sender, EventArgs e)
        {
            WpfAppHost.ShowDialog(new SheetCopyWindow(), ExcelWindowHandle);
        }

        private void pdfExportButton_OnClick(object sender, EventArgs e)
        {
            WpfAppHost.ShowDialog(new PdfExportWindow(), ExcelWindowHandle);
        }
        #endregion

        private void AddRibbonButton(string caption, EventHandler onClick)
        {
            // Adding the button to components is what makes it appear in RibbonButtons, which the
            // host enumerates and clicks.
            var button = new ADXRibbonButton(components) { Caption = caption };
            button.OnClick += onClick;
        }

        /// <summary>
        /// Captions must stay unique, because ribbon buttons are looked up by caption, for example
        /// through Single in the tests.
        /// </summary>
        private void InitializeComponent()
        {
            AddRibbonButton("Favourite List - Folders", favoriteFoldersButton_OnClick);
            AddRibbonButton("Favourite List - Files", favoritesListButton_OnClick);
            AddRibbonButton("File Finder Deluxe", fileFinderButton_OnClick);
            AddRibbonButton("Shortcuts", quickFilesButton_OnClick);
            AddRibbonButton("Keep My Layout", pageSetupManagementButton_OnClick);
            AddRibbonButton("Settings", settingsButton_OnClick);
            AddRibbonButton("Quick Tab", quickTabButton_OnClick);
            AddRibbonButton("Quick Header", quickHeaderButton_OnClick);
            AddRibbonButton("Quick Link", quickLinkButton_OnClick);
            AddRibbonButton("Copy Sheet", sheetCopyButton_OnClick);
            AddRibbonButton("Export As PDF", pdfExportButton_OnClick);
        }
    }
}
