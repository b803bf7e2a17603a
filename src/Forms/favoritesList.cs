/*
 * Shows a dialog of favourite documents stored under the current user's registry, one value per
 * file, named by its full path, with data "name|encrypted password|description". The constructor
 * makes sure the registry keys exist, reads the keep-open setting, loads and sorts the favourites
 * into favoriteFiles, and fills the list. Each change to the filter box rebuilds filteredFiles
 * from that list. The add, browse, edit and password-update paths write to the registry, then
 * reload favoriteFiles and re-run the filter so the view matches what is stored.
 * OpenDocumentWithRetry opens documents: it uses a running Excel instance to check and apply
 * stored passwords for Excel files, and the shell for everything else.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace getTemplatesList.Forms
{
    public partial class favoritesList : Form
    {
        /// <summary>
        /// All loaded favourites, sorted by Name, replaced as a whole on each
        /// LoadFavoritesFromRegistry call. Password holds the decrypted text, so any write back to
        /// the registry must encrypt it again.
        /// </summary>
        private List<(string Name, string FileLocation, string Password, string FileDescription)> favoriteFiles;
        /// <summary>
        /// The subset of favoriteFiles matching the filter box; it is rebuilt from favoriteFiles on
        /// each text change rather than edited in place.
        /// </summary>
        private List<(string Name, string FileLocation, string Password, string FileDescription)> filteredFiles;
        /// <summary>
        /// Favourites key under HKEY_CURRENT_USER; each value name is a file's full path and its
        /// data is "name|encrypted password|description".
        /// </summary>
        private const string RegistryPath = @"SOFTWARE\RenmeTix\Favorites";
        private const string SettingsRegistryPath = @"SOFTWARE\RenmeTix\Settings";
        /// <summary>
        /// Value name under the settings key; data equal to "TRUE" in any letter case keeps the
        /// form open after a document is opened.
        /// </summary>
        private const string KeepFormOpenValue = "Keep Form Open";
        /// <summary>
        /// EncryptPassword and DecryptPassword both use these bytes, so a stored password can only
        /// be read back with the same key.
        /// </summary>
        private static readonly byte[] EncryptionKey = Encoding.UTF8.GetBytes("REPLACE_WITH_KEY");

        /// <summary>
        /// Index of the last clicked column; -1 means none yet, so the first click on any column
        /// sorts ascending.
        /// </summary>
        private int sortColumn = -1;
        /// <summary>
        /// Set once in InitializeRegistry; OpenSelectedDocument passes its negation as closeForm.
        /// </summary>
        private bool keepFormOpen = false;

        public favoritesList()
        {
            // Order matters: the controls must exist before columns are added, and the registry
            // keys must exist before LoadFavoritesFromRegistry opens the favourites key; the load
            // fills favoriteFiles, which PopulateListView then shows unfiltered.
            InitializeComponent();
            InitializeListView();
            InitializeRegistry();
            LoadFavoritesFromRegistry();
            
            // Wired here rather than in the designer; this handler covers Enter, Ctrl+Enter and
            // Delete on the list.
            documentsListView.KeyDown += new KeyEventHandler(documentsListView_KeyDown);
            PopulateListView(favoriteFiles);
            favoriteNameTextBox.Focus();
        }

        /// <summary>
        /// Processes keyboard commands at the form level.
        /// Handles the ESC key to close the form immediately.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Caught at form level so Escape closes the dialog even while the text box or the list
            // has focus; returning true stops the key from going further.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Initializes the ListView with columns for Name, Description, and Location.
        /// </summary>
        private void InitializeListView()
        {
            // The designer leaves the list in List view with no columns; switching to Details
            // shows these three, in the same order in which PopulateListView adds subitems (Name,
            // Description, Location).
            documentsListView.Columns.Clear();
            documentsListView.Columns.Add("Name", 150);
            documentsListView.Columns.Add("Description", 250);
            documentsListView.Columns.Add("Location", 300);
            documentsListView.View = View.Details;
            documentsListView.FullRowSelect = true;
            // The handler sorts by the clicked column index: 0 Name, 1 Description, 2 Location.
            documentsListView.ColumnClick += documentsListView_ColumnClick;
        }

        /// <summary>
        /// Ensures the settings and favorites registry keys exist and reads the keep-open setting.
        /// </summary>
        private void InitializeRegistry()
        {
            // Opens the settings key for writing, or creates it on first run; either way the using
            // block disposes it.
            using (RegistryKey settingsKey = Registry.CurrentUser.OpenSubKey(SettingsRegistryPath, true) ?? 
                                             Registry.CurrentUser.CreateSubKey(SettingsRegistryPath))
            {
                // On first run this writes "FALSE", so the value exists before it is read back
                // below.
                if (settingsKey.GetValue(KeepFormOpenValue) == null)
                {
                    settingsKey.SetValue(KeepFormOpenValue, "FALSE");
                }
                // The comparison ignores case, so "true" or "True" also keep the form open; any
                // other data, such as "yes", leaves it false.
                keepFormOpen = settingsKey.GetValue(KeepFormOpenValue)?.ToString().ToUpper() == "TRUE";
            }

            // The empty block only makes sure the favourites key exists, so the later
            // OpenSubKey(RegistryPath, true) calls in the add, delete and update paths get a key.
            using (var favoritesKey = Registry.CurrentUser.OpenSubKey(RegistryPath, true) ?? 
                                      Registry.CurrentUser.CreateSubKey(RegistryPath)) { }
        }

        /// <summary>
        /// Loads favorites from the registry and updates the list.
        /// </summary>
        private void LoadFavoritesFromRegistry()
        {
            // Controls are disabled for the load and re-enabled in finally, even if decrypting or
            // rewriting a value throws.
            SetFormEnabledState(false);

            try
            {
                // A fresh list is built from the registry alone, so every entry reflects the
                // stored data.
                favoriteFiles = new List<(string Name, string FileLocation, string Password, string FileDescription)>();

                using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                {
                    if (key != null)
                    {
                        // GetValueNames returns an array, so deleting and rewriting values inside
                        // this loop does not disturb the iteration.
                        foreach (var registryKeyName in key.GetValueNames())
                        {
                            var registryKeyValue = key.GetValue(registryKeyName) as string;
                            // Splits into at most 3 parts, so a description containing '|' stays
                            // whole: "a.xlsx|Xy|Q1|Q2" gives "a.xlsx", "Xy" and "Q1|Q2".
                            var registryKeyValues = registryKeyValue?.Split(new[] { '|' }, 3);

                            // Values that are not strings, or that have fewer than two '|'
                            // separators, are skipped and left untouched in the registry.
                            if (registryKeyValues == null || registryKeyValues.Length < 3)
                                continue;

                            string fileLocation = registryKeyName;
                            // A value name starting with neither a drive letter ("C:\") nor a UNC
                            // prefix ("\\") is read as the older layout, with the path in the
                            // first field. It is rewritten under the path as the value name,
                            // keeping the encrypted password and the description as stored.
                            if (!Regex.IsMatch(registryKeyName, @"^[A-Za-z]:\\") && !Regex.IsMatch(registryKeyName, @"^\\\\"))
                            {
                                string oldValueName = registryKeyName;
                                string fullPath = registryKeyValues[0];

                                // Deleting before setting leaves a single value for the file,
                                // because the old name and the new path differ.
                                key.DeleteValue(oldValueName);
                                key.SetValue(fullPath, $"{oldValueName}|{registryKeyValues[1]}|{registryKeyValues[2]}");

                                fileLocation = fullPath;
                            }

                            // registryKeyValues still holds the data as first read, so after the
                            // rewrite above this branch also matches. Trace: "a.xlsx" =
                            // "C:\D\a.xlsx|Xy|Rep" is first rewritten as "C:\D\a.xlsx" =
                            // "a.xlsx|Xy|Rep". This block then rewrites that same value with the
                            // file name taken from the path. For this load Name is "C:\D\a.xlsx";
                            // the next load reads "a.xlsx".
                            if (Regex.IsMatch(registryKeyValues[0], @"^[A-Za-z]:\\") || Regex.IsMatch(registryKeyValues[0], @"^\\\\"))
                            {
                                string fileName = Path.GetFileName(fileLocation);
                                string newRegistryKeyName = registryKeyValues[0];

                                key.DeleteValue(fileLocation);
                                key.SetValue(newRegistryKeyName, $"{fileName}|{registryKeyValues[1]}|{registryKeyValues[2]}");

                                fileLocation = newRegistryKeyName;
                            }

                            // Name comes from the first field as read at the top of the loop, not
                            // from any rewrite above.
                            string name = registryKeyValues[0];
                            // DecryptPassword returns an empty string for an empty field, so
                            // entries without a password load with Password "".
                            string decryptedPassword = DecryptPassword(registryKeyValues[1]);
                            string description = registryKeyValues[2];
                            favoriteFiles.Add((name, fileLocation, decryptedPassword, description));
                        }
                    }
                }

                // Sorting by Name makes the unfiltered view start alphabetical; filteredFiles
                // starts as a full copy, so the view and the filter agree before any typing.
                favoriteFiles = favoriteFiles.OrderBy(f => f.Name).ToList();
                filteredFiles = new List<(string Name, string FileLocation, string Password, string FileDescription)>(favoriteFiles);
            }
            finally
            {
                SetFormEnabledState(true);
            }
        }

        /// <summary>
        /// Filters the ListView based on the TextBox input.
        /// </summary>
        private void favoriteNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The filter is lowercased once and compared against lowercased fields, so matching
            // ignores case: "REP" matches the description "Monthly report".
            var filter = favoriteNameTextBox.Text.ToLower();
            if (string.IsNullOrEmpty(filter))
            {
                // A copy rather than the same list, so favoriteFiles is never affected by changes
                // to filteredFiles.
                filteredFiles = new List<(string Name, string FileLocation, string Password, string FileDescription)>(favoriteFiles);
            }
            else
            {
                // A row stays if the text appears anywhere in its name, full path or description;
                // "docs" keeps every file under a "C:\Docs" folder.
                filteredFiles = favoriteFiles.Where(file => file.Name.ToLower().Contains(filter) || file.FileLocation.ToLower().Contains(filter) || file.FileDescription.ToLower().Contains(filter)).ToList();
            }
            // The add, edit and delete handlers also call this handler directly, to rebuild the
            // view with the current filter.
            PopulateListView(filteredFiles);
        }

        /// <summary>
        /// Populates the ListView with the filtered favorites.
        /// </summary>
        private void PopulateListView(List<(string Name, string FileLocation, string Password, string FileDescription)> files)
        {
            // BeginUpdate and EndUpdate hold off repainting while the list is cleared and
            // refilled.
            documentsListView.BeginUpdate();
            documentsListView.Items.Clear();

            foreach (var file in files)
            {
                var item = new ListViewItem(file.Name);
                item.SubItems.Add(file.FileDescription);
                item.SubItems.Add(file.FileLocation);
                // The whole tuple goes in Tag; the open, delete, edit and shortcut handlers cast
                // it back, so their cast type must match this tuple exactly.
                item.Tag = file;
                documentsListView.Items.Add(item);
            }

            documentsListView.EndUpdate();
        }

        /// <summary>
        /// Sorts the ListView when a column header is clicked.
        /// </summary>
        private void documentsListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the same column toggles the direction, and a new column resets it; clicking
            // Name, Name, then Location gives ascending, descending, then ascending.
            if (e.Column != sortColumn)
            {
                sortColumn = e.Column;
                documentsListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (documentsListView.Sorting == SortOrder.Ascending)
                    documentsListView.Sorting = SortOrder.Descending;
                else
                    documentsListView.Sorting = SortOrder.Ascending;
            }

            // Assigning a new sorter makes the ListView re-sort its items using the column and
            // direction just chosen.
            documentsListView.ListViewItemSorter = new ListViewItemComparer(e.Column, documentsListView.Sorting);
        }

        /// <summary>
        /// Opens the selected document when double-clicked.
        /// </summary>
        private void documentsListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click follows the keep-open setting, like the Open button.
            if (documentsListView.SelectedItems.Count > 0)
            {
                OpenSelectedDocument();
            }
        }

        /// <summary>
        /// Opens the selected document when the Open button is clicked.
        /// </summary>
        private void openButton_Click(object sender, EventArgs e)
        {
            // With no selection, OpenSelectedDocument does nothing.
            OpenSelectedDocument();
        }

        /// <summary>
        /// Opens the selected document from the ListView.
        /// </summary>
        private void OpenSelectedDocument()
        {
            // Only the first selected item is opened.
            if (documentsListView.SelectedItems.Count > 0)
            {
                var selectedFile = ((string Name, string FileLocation, string Password, string FileDescription))documentsListView.SelectedItems[0].Tag;
                // closeForm is the negation of keepFormOpen, so after an open the form closes
                // unless the setting is TRUE.
                OpenDocumentWithRetry(selectedFile.FileLocation, selectedFile.Password, selectedFile.Name, !keepFormOpen);
            }
        }

        /// <summary>
        /// Opens the selected document without closing the form.
        /// </summary>
        private void OpenSelectedDocumentWithoutClosing()
        {
            if (documentsListView.SelectedItems.Count > 0)
            {
                var selectedFile = ((string Name, string FileLocation, string Password, string FileDescription))documentsListView.SelectedItems[0].Tag;
                // closeForm is false here, so the form stays open whatever the setting says.
                OpenDocumentWithRetry(selectedFile.FileLocation, selectedFile.Password, selectedFile.Name, false);
                // Bring the form back to the front
                this.TopMost = true;
                // Setting TopMost on and then off raises the form above the window just opened
                // without leaving it pinned above other windows.
                this.TopMost = false;
                this.BringToFront();
                this.Activate();
            }
        }

        /// <summary>
        /// Attempts to open the document, handling password verification if needed.
        /// </summary>
        private void OpenDocumentWithRetry(string filePath, string password, string fileName, bool closeForm)
        {
            // A missing file only shows a message; the favourite stays in the registry.
            if (!File.Exists(filePath))
            {
                // Show a message if the file does not exist
                CustomMessageBox.Show(
                    $"The file could not be found at location:\n{filePath}\n\nPlease verify the file exists or remove it from favorites.",
                    "File Not Found",
                    MessageBoxButtons.OK);
                return;
            }
            // The type is judged from the Name field, not from filePath; for entries added through
            // this form, Name is the file name, so its extension decides.
            bool isExcelFile = fileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ||
                               fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ||
                               fileName.EndsWith(".xlsm", StringComparison.OrdinalIgnoreCase);
            bool isExcelTemplateFile = fileName.EndsWith(".xltm", StringComparison.OrdinalIgnoreCase);

            // Only Excel files with a stored password take this path; Excel files without one, and
            // all other files, are opened through the shell below.
            if ((isExcelFile || isExcelTemplateFile) && !string.IsNullOrEmpty(password))
            {
                // Excel unreachable, or failing in any other way than on the password, is
                // reported as it is and ends the attempt.
                try
                {
                    // The loop ends on a correct password (open, then return), on the user
                    // confirming the password was removed (return without opening), or on an
                    // exception caught below.
                    while (true)
                    {
                        // The password is checked with a read-only open first, so the real open
                        // happens only once the check passes.
                        if (IsPasswordCorrect(filePath, password))
                        {
                            OpenExcelDocument(filePath, password);
                            if (closeForm)
                                this.Close();
                            return; // Exit the loop when the password is correct
                        }
                        else
                        {
                            CustomMessageBox.Show(
                                "Incorrect password. Please try again.",
                                "Password Incorrect",
                                MessageBoxButtons.OK);
                            // An empty answer leads to the removal question below.
                            password = Prompt.ShowDialog("Enter the password:", "Password Entry");

                            if (string.IsNullOrEmpty(password))
                            {
                                var passwordRemovalChoice = CustomMessageBox.Show(
                                    "Has the password been removed from the file?",
                                    "Password Removal",
                                    MessageBoxButtons.YesNo);

                                // Yes clears the stored password and stops without opening the
                                // file; No loops back and checks the empty password.
                                if (passwordRemovalChoice == DialogResult.Yes)
                                {
                                    UpdateRegistryPassword(filePath, string.Empty);
                                    CustomMessageBox.Show(
                                        "Password removed from favorites.",
                                        "Information",
                                        MessageBoxButtons.OK);
                                    return; // Exit the loop once the password field is empty
                                }
                            }
                            else
                            {
                                // A new non-empty password is saved before it is checked, so the
                                // registry holds the latest typed password; UpdateRegistryPassword
                                // also reloads favoriteFiles.
                                UpdateRegistryPassword(filePath, password);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Failed to open Excel file: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                try
                {
                    // Use the shell's default application to open the file
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath)
                    {
                        UseShellExecute = true
                    });

                    // The form closes only if Process.Start returned without throwing.
                    if (closeForm)
                        this.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Failed to open file: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Checks if the Excel password is correct.
        /// </summary>
        private bool IsPasswordCorrect(string filePath, string password)
        {
            // Both references start as null, so finally releases only what was actually obtained.
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
            try
            {
                // Attaches to an Excel instance that is already running; a failure here that lacks
                // the filtered error code propagates to the catch in OpenDocumentWithRetry.
                excelApp = (Microsoft.Office.Interop.Excel.Application)Marshal.GetActiveObject("Excel.Application");
                // The third argument opens the workbook read-only and the fifth supplies the
                // password, so the check does not open the file for editing.
                excelWorkbook = excelApp.Workbooks.Open(filePath, Type.Missing, true, Type.Missing, password);
                // Closed without saving; the real open happens in OpenExcelDocument.
                excelWorkbook.Close(false);
                return true;
            }
            catch (COMException ex) when (ex.ErrorCode == unchecked((int)0x800A03EC))
            {
                // Excel's own error on opening the workbook, which a wrong password raises.
                return false;
            }
            finally
            {
                // Releasing the runtime wrappers drops this code's references while Excel itself
                // keeps running.
                if (excelWorkbook != null)
                {
                    Marshal.ReleaseComObject(excelWorkbook);
                }
                if (excelApp != null)
                {
                    Marshal.ReleaseComObject(excelApp);
                }
            }
        }

        /// <summary>
        /// Opens the Excel file with the provided password.
        /// </summary>
        private void OpenExcelDocument(string filePath, string password)
        {
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
            try
            {
                // Uses the same running instance as the password check.
                excelApp = (Microsoft.Office.Interop.Excel.Application)Marshal.GetActiveObject("Excel.Application");

                // An empty password opens the file with plain Open; this can happen after the user
                // enters nothing in the retry loop and answers No.
                if (!string.IsNullOrEmpty(password))
                {
                    excelWorkbook = excelApp.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, password);
                }
                else
                {
                    excelWorkbook = excelApp.Workbooks.Open(filePath);
                }

                // Making the instance visible lets the user see the workbook.
                excelApp.Visible = true;
            }
            catch (Exception ex)
            {
                // Errors are shown here and not rethrown, so OpenDocumentWithRetry still closes
                // the form when closeForm is true.
                MessageBox.Show($"Failed to open Excel file: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (excelWorkbook != null)
                {
                    Marshal.ReleaseComObject(excelWorkbook);
                }
                // The application reference is released only when no workbook is open; after a
                // successful open at least one is open, so the reference is kept.
                if (excelApp != null && excelApp.Workbooks.Count == 0)
                {
                    Marshal.ReleaseComObject(excelApp);
                }
            }
        }

        /// <summary>
        /// Adds the current active Excel workbook to the favorites list.
        /// </summary>
        private void addFavoriteButton_Click(object sender, EventArgs e)
        {
            // If Excel is not running, attaching to it throws and the catch below reports the
            // error.
            try
            {
                // Get the active Excel application and active workbook
                var excelApp = (Microsoft.Office.Interop.Excel.Application)Marshal.GetActiveObject("Excel.Application");
                var activeWorkbook = excelApp?.ActiveWorkbook;

                // With no active workbook, nothing happens and no message is shown.
                if (activeWorkbook != null)
                {
                    // Get the actual file path of the open workbook using FullName
                    string fileName = Path.GetFileName(activeWorkbook.FullName);
                    // FullName is the full path for a saved workbook; for an unsaved one it is
                    // just its name, such as "Book1".
                    string fileLocation = activeWorkbook.FullName;

                    // For an unsaved "Book1", GetFileName returns "Book1", equal to FullName, so
                    // the add stops; for "C:\R\t.xlsm" the two differ and the add goes on.
                    if (string.IsNullOrEmpty(fileLocation) || fileLocation.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show("Base template file cannot be found. Please open the file from within Excel by going to Open > Browse, or try saving the current document first before attempting to add to favorites.",
                                        "File Location Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Set default values
                    var password = string.Empty;
                    // The description is asked before the password question; an empty description
                    // is stored as an empty field.
                    var description = Prompt.ShowDialog("Enter a description for the file:", "File Description");

                    // Ask if the file is password protected
                    if (MessageBox.Show(
                            "Is the file password protected?",
                            "Password Protection",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        password = Prompt.ShowDialog("Enter the password:", "Password Entry");
                        // Answering Yes and then giving no password abandons the add, and nothing
                        // is written.
                        if (string.IsNullOrEmpty(password))
                        {
                            MessageBox.Show("Adding favorite has been canceled.",
                                            "Canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return; // Cancel if no password is provided
                        }
                    }

                    // Write the details to the registry
                    using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                    {
                        // The duplicate check uses the full path as the value name, so the same
                        // file reached through a different path spelling becomes a separate
                        // favourite.
                        if (key.GetValue(fileLocation) == null)
                        {
                            var encryptedPassword = EncryptPassword(password);
                            // Written in the layout that LoadFavoritesFromRegistry reads; an empty
                            // password encrypts to an empty middle field.
                            key.SetValue(fileLocation, $"{fileName}|{encryptedPassword}|{description}");
                            LoadFavoritesFromRegistry(); // Reload the favorites list
                            // The reload replaced filteredFiles with the full list; re-running the
                            // filter restores the view for the current text.
                            favoriteNameTextBox_TextChanged(sender, e); // Explicitly refresh the list
                        }
                        else
                        {
                            MessageBox.Show("This file is already in your favorites list.",
                                            "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Failed to add favorite: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Browses for a file and adds it to the favorites list.
        /// </summary>
        private void browseFavoriteButton_Click(object sender, EventArgs e)
        {
            // The filter offers Excel, Word and PDF types; the chosen path becomes the value name
            // and its file name the Name field.
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Excel Files (*.xl*)|*.xls;*.xlsx;*.xlsm;*.xltm;*.xlt|Word Documents (*.doc*)|*.doc;*.docx;*.dotm;*.dot;*.docm;*.dotx|PDF Files (*.pdf)|*.pdf",
                Title = "Select a Document"
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = Path.GetFileName(openFileDialog.FileName);
                string fileLocation = openFileDialog.FileName;
                string password = string.Empty;
                string description = Prompt.ShowDialog("Enter a description for the file:", "File Description");

                if (MessageBox.Show(
                        "Is the file password protected?",
                        "Password Protection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    password = Prompt.ShowDialog("Enter the password:", "Password Entry");
                    if (string.IsNullOrEmpty(password))
                    {
                        MessageBox.Show("Adding favorite has been canceled.", "Canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Only the registry write is guarded; the dialogs above run outside this try.
                try
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                    {
                        // Same duplicate rule as adding from Excel: one value per exact path.
                        if (key.GetValue(fileLocation) == null)
                        {
                            string encryptedPassword = EncryptPassword(password);
                            key.SetValue(fileLocation, $"{fileName}|{encryptedPassword}|{description}");
                            LoadFavoritesFromRegistry();
                            favoriteNameTextBox_TextChanged(sender, e);
                        }
                        else
                        {
                            MessageBox.Show("This file is already in your favorites list.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Failed to add favorite from file: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the selected file from the favorites list.
        /// </summary>
        private void deleteFavoriteButton_Click(object sender, EventArgs e)
        {
            if (documentsListView.SelectedItems.Count > 0)
            {
                var selectedFile = ((string Name, string FileLocation, string Password, string FileDescription))documentsListView.SelectedItems[0].Tag;

                try
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                    {
                        // DeleteValue throws if the value is already gone; the catch reports it
                        // and favoriteFiles keeps the entry.
                        key.DeleteValue(selectedFile.FileLocation);
                    }

                    // Value-tuple equality compares all four fields, so this removes the entry
                    // whose fields match the copy taken from Tag.
                    favoriteFiles.Remove(selectedFile);
                    // Rebuilds filteredFiles and the view from the trimmed favoriteFiles without
                    // rereading the registry.
                    favoriteNameTextBox_TextChanged(sender, e);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Failed to delete favorite: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens a prompt to edit the description of the selected file.
        /// </summary>
        private void editFileDescriptionButton_Click(object sender, EventArgs e)
        {
            if (documentsListView.SelectedItems.Count > 0)
            {
                var selectedFile = ((string Name, string FileLocation, string Password, string FileDescription))documentsListView.SelectedItems[0].Tag;
                string newDescription = Prompt.ShowDialog("Edit the description:", "Edit Description");

                // An empty answer leaves the description unchanged, so this path cannot clear a
                // description to empty.
                if (!string.IsNullOrEmpty(newDescription))
                {
                    // UpdateRegistryDescription rewrites the value and reloads the list; the
                    // reload below reads the same data again.
                    UpdateRegistryDescription(selectedFile.FileLocation, newDescription);
                    LoadFavoritesFromRegistry(); // Reload the favorites list to reflect the changes
                    favoriteNameTextBox_TextChanged(sender, e); // Refresh the ListView
                }
            }
        }

        /// <summary>
        /// Handles keyboard shortcuts for the ListView.
        /// </summary>
        private void documentsListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Enter is tested first because plain Enter also matches on KeyCode; with the
            // branches swapped, Ctrl+Enter would act like Enter.
            if (e.Control && e.KeyCode == Keys.Enter)
            {
                OpenSelectedDocumentWithoutClosing();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                OpenSelectedDocument();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // The KeyEventArgs is passed on as EventArgs; the delete handler uses the current
                // selection, not its arguments.
                deleteFavoriteButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Clears the filter textbox and refreshes the favorites list.
        /// </summary>
        private void clearTextBoxButton_Click(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged, which restores the full list, so no separate
            // repopulate is needed.
            favoriteNameTextBox.Text = string.Empty;
            favoriteNameTextBox.Focus();
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close(); 
        }

        /// <summary>
        /// Enables or disables all form controls.
        /// </summary>
        private void SetFormEnabledState(bool enabled)
        {
            // Toggles the list, the filter box and seven of the buttons together, around registry
            // loads.
            documentsListView.Enabled = enabled;
            favoriteNameTextBox.Enabled = enabled;
            openButton.Enabled = enabled;
            addFavoriteButton.Enabled = enabled;
            browseFavoriteButton.Enabled = enabled;
            deleteFavoriteButton.Enabled = enabled;
            clearTextBoxButton.Enabled = enabled;
            cancelButton.Enabled = enabled;
            editFileDescriptionButton.Enabled = enabled;
        }

        /// <summary>
        /// Updates the password in the registry.
        /// </summary>
        private void UpdateRegistryPassword(string fileLocation, string newPassword)
        {
            // Nothing is written when the key, or the value for this path, is missing.
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
            {
                if (key != null && key.GetValue(fileLocation) != null)
                {
                    // Name and description come from the in-memory list, so favoriteFiles must
                    // hold an entry with this exact path.
                    string fileName = favoriteFiles.First(f => f.FileLocation == fileLocation).Name;
                    string currentDescription = favoriteFiles.First(f => f.FileLocation == fileLocation).FileDescription;
                    // An empty newPassword encrypts to an empty string, giving "name||desc", which
                    // loads back as no password.
                    string encryptedPassword = EncryptPassword(newPassword);

                    key.SetValue(fileLocation, $"{fileName}|{encryptedPassword}|{currentDescription}");
                    // The reload replaces favoriteFiles, so the decrypted password in memory
                    // matches what was just written.
                    LoadFavoritesFromRegistry(); // Reload the favorites list to reflect the changes
                }
            }
        }

        /// <summary>
        /// Updates the description in the registry.
        /// </summary>
        private void UpdateRegistryDescription(string fileLocation, string newDescription)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
            {
                // As with the password update, nothing is written when the key or the value is
                // missing.
                if (key != null && key.GetValue(fileLocation) != null)
                {
                    string fileName = favoriteFiles.First(f => f.FileLocation == fileLocation).Name;
                    // favoriteFiles holds decrypted passwords, so the stored one is encrypted
                    // again; writing the plain text would not round-trip through DecryptPassword
                    // on the next load.
                    string currentPassword = EncryptPassword(favoriteFiles.First(f => f.FileLocation == fileLocation).Password);

                    key.SetValue(fileLocation, $"{fileName}|{currentPassword}|{newDescription}");
                    LoadFavoritesFromRegistry(); // Reload the favorites list to reflect the changes
                }
            }
        }

        /// <summary>
        /// Removes a specific file from the registry and the favorites list.
        /// </summary>
        private void RemoveFavorite(string fileLocation)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
            {
                if (key != null && key.GetValue(fileLocation) != null)
                {
                    // Delete the registry entry
                    key.DeleteValue(fileLocation);

                    // Remove the file from the internal list as well
                    favoriteFiles.RemoveAll(f => f.FileLocation == fileLocation);

                    // Reload the favorites from the registry
                    LoadFavoritesFromRegistry();
                }
            }
        }

        /// <summary>
        /// Encrypts the given password.
        /// </summary>
        private static string EncryptPassword(string plainText)
        {
            // Empty input gives empty output, matching DecryptPassword, so entries without a
            // password store an empty middle field.
            if (string.IsNullOrEmpty(plainText)) return string.Empty;

            using (var aes = Aes.Create())
            {
                aes.Key = EncryptionKey;
                aes.IV = new byte[16]; // Zero IV

                // With the key and IV fixed on both sides, DecryptPassword can reverse this using
                // nothing but the stored ciphertext.
                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                using (var ms = new MemoryStream())
                using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                {
                    // The writer is disposed before ms.ToArray, which also disposes the
                    // CryptoStream and flushes its final padded block; reading ms earlier would
                    // give a truncated ciphertext.
                    using (var sw = new StreamWriter(cs))
                    {
                        sw.Write(plainText);
                    }
                    // Base64 keeps the bytes inside the '|'-separated registry string, since the
                    // Base64 alphabet contains no '|'.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts the given encrypted password.
        /// </summary>
        private static string DecryptPassword(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) return string.Empty;

            using (var aes = Aes.Create())
            {
                aes.Key = EncryptionKey;
                aes.IV = new byte[16]; // Zero IV

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                // Expects Base64 produced by EncryptPassword; text that is not valid Base64, or
                // that was encrypted with other bytes, throws, and the exception propagates out of
                // LoadFavoritesFromRegistry.
                using (var ms = new MemoryStream(Convert.FromBase64String(cipherText)))
                using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs))
                {
                    // ReadToEnd decrypts through the final block and decodes the text with the
                    // reader's default UTF-8.
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Opens the keyboard shortcut assignment form for the selected file.
        /// </summary>
        private void assignShortcutButton_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, which do nothing when no item is selected, this one shows
            // a message.
            if (documentsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a file to assign a shortcut.", 
                    "No File Selected", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
                return;
            }

            // Get the selected file's location and name
            var selectedFile = ((string Name, string FileLocation, string Password, string FileDescription))
                documentsListView.SelectedItems[0].Tag;
            
            string fileLocation = selectedFile.FileLocation;
            string fileName = selectedFile.Name;

            // Create and show the keyboard shortcut assignment form with a reference to this form
            using (var shortcutForm = new shortcutsManagement(this))
            {
                // This form stays hidden while AddNewFileShortcut runs and is shown again whatever
                // it returns; the using block then disposes the shortcut form.
                this.Hide();
                // Only a true result shows the success message; a false result passes silently.
                if (shortcutForm.AddNewFileShortcut(fileLocation, fileName))
                {
                    // Shortcut was successfully assigned
                    MessageBox.Show($"Shortcut successfully assigned to {fileName}", 
                        "Success", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                }
                this.Show();
            }
        }

        /// <summary>
        /// Runs on every close path, including Escape, Cancel, the close box and Close after
        /// opening a file, so InitializeShortcuts is called each time the dialog closes.
        /// </summary>
        private void favoritesList_FormClosed(object sender, FormClosedEventArgs e)
        {
            AddinModule.CurrentInstance.InitializeShortcuts();
        }
    }
}
