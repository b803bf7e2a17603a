/*
 * Lists favorite folders stored as string values under a current-user registry key: the value name
 * is the folder's full path and the data is "name|description". The constructor prepares the list
 * view, makes sure the registry keys exist, reads the keep-open setting, loads the entries
 * (rewriting older layouts) into favoriteFoldersList, then fills the view. Typing in the search
 * box rebuilds filteredFolders from that list and refills the view. Each list item's Tag carries
 * its tuple, so open, delete, edit and shortcut actions read the selected entry from there. Adding
 * and editing write the registry and reload, while deleting removes both the registry value and
 * the in-memory entry.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace getTemplatesList.Forms
{
    public class favoriteFolders : Form
    {
        /// <summary>
        /// All loaded entries, sorted by Name after each load. Location is the registry value name
        /// and is the key used for every registry write and lookup.
        /// </summary>
        private List<(string Name, string Location, string Description)> favoriteFoldersList;
        /// <summary>
        /// The entries currently shown. It is reassigned from favoriteFoldersList on every load and
        /// filter change and is never edited in place.
        /// </summary>
        private List<(string Name, string Location, string Description)> filteredFolders;
        private const string RegistryPath = @"SOFTWARE\RenmeTix\Folders";
        private const string SettingsPath = @"Software\RenmeTix\Settings";
        private const string KeepFormOpenKey = "Keep Form Open";
        private bool keepFormOpen;
        /// <summary>
        /// Index of the column last clicked for sorting; -1 means none yet, so the first click on
        /// any column sorts ascending.
        /// </summary>
        private int sortColumn = -1;
        private Button addFavoriteButton;
        private Button cancelButton;
        private Button openButton;
        private ListView foldersListView;
        private Button clearTextBoxButton;
        private TextBox favoriteNameTextBox;
        private System.ComponentModel.IContainer components = null;
        private Button deleteFavoriteButton;
        private Button editFolderDescriptionButton;
        private Button addShortcutButton;

        /// <summary>
        /// The order matters. The controls must exist before InitializeListView, the registry keys
        /// must exist before the loads, and favoriteFoldersList must be loaded before
        /// PopulateListView reads it.
        /// </summary>
        public favoriteFolders()
        {
            this.InitializeComponent();
            InitializeListView();
            InitializeRegistry();
            LoadSettingsFromRegistry();
            LoadFavoritesFromRegistry();
            this.foldersListView.KeyDown += new KeyEventHandler(this.foldersListView_KeyDown);
            PopulateListView(this.favoriteFoldersList);
            this.favoriteNameTextBox.Focus();
        }
        /// <summary>
        /// Escape closes the form from any focused control, ahead of that control's own key
        /// handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This runs after InitializeComponent, so the Details view set here replaces the List view
        /// set there. The column order matches the subitem order used in PopulateListView.
        /// </summary>
        private void InitializeListView()
        {
            foldersListView.Columns.Clear();
            foldersListView.Columns.Add("Name", 150);
            foldersListView.Columns.Add("Description", 250);
            foldersListView.Columns.Add("Location", 300);
            foldersListView.View = View.Details;
            foldersListView.FullRowSelect = true;
            foldersListView.ColumnClick += foldersListView_ColumnClick;
        }

        private void InitializeRegistry()
        {
            // Opening for write, or creating the key when it is missing, ensures the folders key
            // exists for every later OpenSubKey on this path. The empty block only disposes the
            // key.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true) ?? Registry.CurrentUser.CreateSubKey(RegistryPath)) { }

            // Check and set the default value for "Keep Form Open"
            using (RegistryKey settingsKey = Registry.CurrentUser.OpenSubKey(SettingsPath, true) ?? Registry.CurrentUser.CreateSubKey(SettingsPath))
            {
                var value = settingsKey.GetValue(KeepFormOpenKey);
                // Only a missing value is defaulted; an existing value is kept whatever its text.
                if (value == null)
                {
                    // If the value doesn't exist, set it to FALSE
                    settingsKey.SetValue(KeepFormOpenKey, "FALSE");
                }
            }
        }
        private void LoadSettingsFromRegistry()
        {
            // Load the value from the registry for controlling whether the form stays open
            using (RegistryKey settingsKey = Registry.CurrentUser.OpenSubKey(SettingsPath, true))
            {
                if (settingsKey != null)
                {
                    // A missing key or value, or any text other than TRUE in any letter case,
                    // leaves keepFormOpen false.
                    var value = settingsKey.GetValue(KeepFormOpenKey)?.ToString().ToUpper();
                    keepFormOpen = value == "TRUE"; // Ensure case insensitivity
                }
            }
        }
        
        private void LoadFavoritesFromRegistry()
        {
            // Controls stay disabled for the whole load and are re-enabled in finally, even if a
            // registry call throws.
            SetFormEnabledState(false); // Disable form elements

            try
            {
                favoriteFoldersList = new List<(string Name, string Location, string Description)>();

                // Open the registry key with write access
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                {
                    if (key != null)
                    {
                        foreach (string valueName in key.GetValueNames())
                        {
                            // The data is split at its first '|' only, so a description may hold
                            // '|' itself. Non-string values and values without a '|' are skipped
                            // and left in the registry.
                            string[] parts = (key.GetValue(valueName) as string)?.Split(new[] { '|' }, 2);

                            if (parts == null || parts.Length < 2)
                                continue; // Skip invalid entries

                            string newValueName = valueName;

                            // Check if valueName is in the old format (name only) and update it to the new format (full path)
                            if (!Regex.IsMatch(valueName, @"^[A-Za-z]:\\") && !Regex.IsMatch(valueName, @"^\\\\")) // Not a full path
                            {
                                // A value name that starts neither with a drive letter like C:\
                                // nor with \\ is taken as the old layout, where the name was the
                                // key and the path was in the data. For example, key Reports with
                                // data C:\Docs\Reports|Monthly becomes key C:\Docs\Reports with
                                // data Reports|Monthly, and parts becomes [Reports, Monthly].
                                string oldValueName = valueName;
                                string fullPath = parts[0];

                                // Update the registry entry to use the full path as the key and keep the same value
                                key.DeleteValue(oldValueName);
                                key.SetValue(fullPath, $"{oldValueName}|{parts[1]}"); // Ensure value remains intact
                                newValueName = fullPath; // Use the updated registry key for the rest of the logic
                                parts[0] = oldValueName;
                            }


                            // Fix entries whose stored name is a full path
                            if (Regex.IsMatch(parts[0], @"^[A-Za-z]:\\") || Regex.IsMatch(parts[0], @"^\\\\"))
                            {
                                // This branch runs when the stored name itself starts with a path.
                                // For example, key and data C:\Docs\Reports and
                                // C:\Docs\Reports|Monthly: folderName is Reports, taken from the
                                // key, and the entry is rewritten as key C:\Docs\Reports with data
                                // Reports|Monthly. The new key is parts[0], so if it differs from
                                // the old key, the entry moves to it.
                                string folderName = Path.GetFileName(newValueName); // Extract folder name from key
                                string fullPath = parts[0];

                                // Remove invalid entry and rewrite with correct format
                                key.DeleteValue(newValueName);
                                key.SetValue(fullPath, $"{folderName}|{parts[1]}");
                                newValueName = fullPath;
                                parts[0] = folderName;
                            }

                            string name = parts[0];
                            string description = parts[1];
                            // Location is the value name after any rewrite above, so it matches
                            // the registry entry as it now stands.
                            favoriteFoldersList.Add((name, newValueName, description));
                        }
                    }
                }

                // Sort alphabetically by Name (item1) for display
                favoriteFoldersList = favoriteFoldersList.OrderBy(f => f.Item1).ToList();

                // Initialize the filtered folders with the full, sorted list
                filteredFolders = new List<(string Name, string Location, string Description)>(favoriteFoldersList);
            }
            finally
            {
                SetFormEnabledState(true); // Re-enable form elements
            }
        }

        /// <summary>
        /// The match is a case-insensitive substring test on all three fields using lower-case
        /// copies, so typing rep shows an entry named Reports and one located at C:\Reps. An empty
        /// box shows a copy of the full list.
        /// </summary>
        private void favoriteNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Filter the list based on the entered name, description or location.

            string filter = favoriteNameTextBox.Text.ToLower();

            if (string.IsNullOrEmpty(filter))
            {
                filteredFolders = new List<(string Name, string Location, string Description)>(favoriteFoldersList);
            }
            else
            {
                filteredFolders = favoriteFoldersList.Where(folder =>
                    folder.Name.ToLower().Contains(filter) ||
                    folder.Description.ToLower().Contains(filter) ||
                    folder.Location.ToLower().Contains(filter)).ToList();
            }

            PopulateListView(filteredFolders);
        }

        /// <summary>
        /// BeginUpdate and EndUpdate hold off repainting while the items are rebuilt. Tag keeps the
        /// whole tuple, which the selection handlers cast back to read Location and Name.
        /// </summary>
        private void PopulateListView(List<(string Name, string Location, string Description)> folders)
        {
            foldersListView.BeginUpdate();
            foldersListView.Items.Clear();
            foreach (var folder in folders)
            {
                ListViewItem item = new ListViewItem(folder.Name);
                item.SubItems.Add(folder.Description);
                item.SubItems.Add(folder.Location);
                item.Tag = folder;
                foldersListView.Items.Add(item);
            }
            foldersListView.EndUpdate();
        }

        /// <summary>
        /// Clicking a new column sorts it ascending; clicking the same column again flips between
        /// ascending and descending.
        /// </summary>
        private void foldersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column != sortColumn)
            {
                sortColumn = e.Column;
                foldersListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (foldersListView.Sorting == SortOrder.Ascending)
                    foldersListView.Sorting = SortOrder.Descending;
                else
                    foldersListView.Sorting = SortOrder.Ascending;
            }

            // Assigning the comparer reorders only the view's items; favoriteFoldersList and
            // filteredFolders keep their own order.
            foldersListView.ListViewItemSorter = new ListViewItemComparer(e.Column, foldersListView.Sorting);
        }

        private void foldersListView_DoubleClick(object sender, EventArgs e)
        {
            if (foldersListView.SelectedItems.Count > 0)
            {
                OpenSelectedFolder();
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            OpenSelectedFolder();
        }
        /// <summary>
        /// ctrlPressed is true only for Ctrl+Enter in the list, and then the form stays open
        /// regardless of keepFormOpen. Double-click and the OPEN button use the default. Only the
        /// first selected item is opened.
        /// </summary>
        private void OpenSelectedFolder(bool ctrlPressed = false)
        {
            if (foldersListView.SelectedItems.Count > 0)
            {
                var selectedFolder = ((string Name, string Location, string Description))foldersListView.SelectedItems[0].Tag;
                OpenFolderInExplorer(selectedFolder.Location);

                // Close the form only if the "Keep Form Open" setting is off and CTRL is not pressed
                if (!ctrlPressed && !keepFormOpen)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// A path that no longer exists is reported instead of being passed to explorer.exe, and
        /// its entry stays in the list.
        /// </summary>
        private void OpenFolderInExplorer(string folderPath)
        {
            if (System.IO.Directory.Exists(folderPath))
            {
                Process.Start("explorer.exe", folderPath);
            }
            else
            {
                MessageBox.Show($"The folder could not be found at location:\n{folderPath}\n\nPlease verify the folder exists or remove it from favorites.", "Folder Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// The chosen path becomes the registry value name, so the same folder cannot be added
        /// twice, though two folders with the same last segment can. Loading splits the data only
        /// at its first '|', so a '|' typed into the description survives.
        /// </summary>
        private void addFavoriteButton_Click(object sender, EventArgs e)
        {
            // Open a dialog to select a folder
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string folderName = Path.GetFileName(folderBrowserDialog.SelectedPath); // Extract folder name
                    string folderLocation = folderBrowserDialog.SelectedPath;

                    // Prompt the user for a description in a custom input box
                    string description = Prompt.ShowDialog("Enter a description for the folder:", "Folder Description");
                    try
                    {
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                        {
                            if (key.GetValue(folderLocation) == null) // Check if already exists
                            {
                                key.SetValue(folderLocation, $"{folderName}|{description}");
                                // Reloading resets filteredFolders to every entry. Re-running the
                                // filter handler then reapplies the current search text to the
                                // view.
                                LoadFavoritesFromRegistry(); // Reload favorites from registry
                                favoriteNameTextBox_TextChanged(sender, e); // Update the list display
                            }
                            else
                            {
                                MessageBox.Show("This folder is already in your favorites list.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Failed to add favorite: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// The registry value is deleted first; the in-memory entry is removed only if that
        /// succeeds. Removal uses tuple equality on all three fields, which the copy from Tag
        /// satisfies. The view is then refreshed through the filter handler without rereading the
        /// registry.
        /// </summary>
        private void deleteFavoriteButton_Click(object sender, EventArgs e)
        {
            if (foldersListView.SelectedItems.Count > 0)
            {
                var selectedFolder = ((string Name, string Location, string Description))foldersListView.SelectedItems[0].Tag;
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                    {
                        key.DeleteValue(selectedFolder.Location);
                    }
                    favoriteFoldersList.Remove(selectedFolder);
                    favoriteNameTextBox_TextChanged(sender, e); // Update the list display
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Failed to delete favorite: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private void editFolderDescriptionButton_Click(object sender, EventArgs e)
        {
            if (foldersListView.SelectedItems.Count > 0)
            {
                var selectedFolder = ((string Name, string Location, string Description))foldersListView.SelectedItems[0].Tag;

                // Prompt the user for a new description
                string newDescription = Prompt.ShowDialog("Edit the description:", "Edit Description");

                // An empty result from the prompt leaves the entry untouched, so a description
                // cannot be cleared here.
                if (!string.IsNullOrEmpty(newDescription))
                {
                    // Update the description in the registry
                    UpdateRegistryDescription(selectedFolder.Location, newDescription);

                    // Refresh the list and apply the filter to display the updated description
                    LoadFavoritesFromRegistry();
                    favoriteNameTextBox_TextChanged(sender, e);
                }
            }
        }



        /// <summary>
        /// Enter opens the first selected item, and Ctrl+Enter opens it while keeping the form
        /// open. Delete goes through the delete handler, which does nothing without a selection.
        /// </summary>
        private void foldersListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && foldersListView.SelectedItems.Count > 0)
            {
                if (e.Control)
                {
                    OpenSelectedFolder(ctrlPressed: true);
                    e.Handled = true;
                }
                else
                {
                    OpenSelectedFolder();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                deleteFavoriteButton_Click(sender, e);
                e.Handled = true;
            }
        }

        private void clearTextBoxButton_Click(object sender, EventArgs e)
        {
            favoriteNameTextBox.Text = string.Empty;
            favoriteNameTextBox.Focus();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// This brackets each registry load.
        /// </summary>
        private void SetFormEnabledState(bool enabled)
        {
            foldersListView.Enabled = enabled;
            favoriteNameTextBox.Enabled = enabled;
            openButton.Enabled = enabled;
            addFavoriteButton.Enabled = enabled;
            deleteFavoriteButton.Enabled = enabled;
            clearTextBoxButton.Enabled = enabled;
            cancelButton.Enabled = enabled;
            editFolderDescriptionButton.Enabled = enabled;
        }

        /// <summary>
        /// The stored name comes from favoriteFoldersList, not from the registry, so the list must
        /// already hold an entry with this location or First throws. The data is rewritten as
        /// name|newDescription and the list is reloaded.
        /// </summary>
        private void UpdateRegistryDescription(string folderLocation, string newDescription)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
            {
                if (key != null && key.GetValue(folderLocation) != null)
                {
                    // Retrieve the existing folder name, then append the new description
                    string folderName = favoriteFoldersList.First(f => f.Location == folderLocation).Name;
                    key.SetValue(folderLocation, $"{folderName}|{newDescription}");

                    // Reload the favorites list to reflect the changes
                    LoadFavoritesFromRegistry();
                }
            }
        }
        /// <summary>
        /// This runs however the form closes: Escape, CANCEL, or opening a folder while keep-open
        /// is off.
        /// </summary>
        private void favoriteFolders_FormClosed(object sender, FormClosedEventArgs e)
        {
            AddinModule.CurrentInstance.InitializeShortcuts();
        }

        /// <summary>
        /// The shortcut form receives this form plus the entry's location and name, marked as a
        /// folder with no command and not a URI scheme. When it reports that a shortcut was
        /// assigned, this form is shown again.
        /// </summary>
        private void addShortcutButton_Click(object sender, EventArgs e)
        {
            if (foldersListView.SelectedItems.Count > 0)
            {
                var selectedFolder = ((string Name, string Location, string Description))foldersListView.SelectedItems[0].Tag;

                using (var shortcutForm = new shortcutsManagement(this))
                {
                    bool shortcutAssigned = shortcutForm.CaptureShortcutWithNumpadCheck(
                        itemLocation: selectedFolder.Location,
                        itemName: selectedFolder.Name,
                        itemType: "folder",
                        command: null,
                        isUriScheme: false
                    );

                    // Re-show parent form
                    if (shortcutAssigned)
                    {
                        this.Show();
                    }

                }
            }
            else
            {
                MessageBox.Show("Please select a folder first.", "No Folder Selected",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The search box and X button sit on top with the list below, four action buttons share
        /// the row at y=352, and OPEN and CANCEL sit at y=411. FixedToolWindow and the hidden size
        /// grip keep the window from being resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.addFavoriteButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.foldersListView = new System.Windows.Forms.ListView();
            this.clearTextBoxButton = new System.Windows.Forms.Button();
            this.favoriteNameTextBox = new System.Windows.Forms.TextBox();
            this.deleteFavoriteButton = new System.Windows.Forms.Button();
            this.editFolderDescriptionButton = new System.Windows.Forms.Button();
            this.addShortcutButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // addFavoriteButton
            this.addFavoriteButton.Location = new System.Drawing.Point(12, 352);
            this.addFavoriteButton.Name = "addFavoriteButton";
            this.addFavoriteButton.Size = new System.Drawing.Size(161, 27);
            this.addFavoriteButton.TabIndex = 21;
            this.addFavoriteButton.Text = "&ADD FAVORITE";
            this.addFavoriteButton.UseVisualStyleBackColor = true;
            this.addFavoriteButton.Click += new System.EventHandler(this.addFavoriteButton_Click);

            // cancelButton
            this.cancelButton.Location = new System.Drawing.Point(634, 411);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(106, 27);
            this.cancelButton.TabIndex = 20;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

            // openButton
            this.openButton.Location = new System.Drawing.Point(12, 411);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(106, 27);
            this.openButton.TabIndex = 19;
            this.openButton.Text = "&OPEN";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);

            // foldersListView
            this.foldersListView.HideSelection = false;
            this.foldersListView.Location = new System.Drawing.Point(12, 76);
            this.foldersListView.Name = "foldersListView";
            this.foldersListView.Size = new System.Drawing.Size(728, 270);
            this.foldersListView.TabIndex = 15;
            this.foldersListView.UseCompatibleStateImageBehavior = false;
            this.foldersListView.View = System.Windows.Forms.View.List;
            this.foldersListView.DoubleClick += new System.EventHandler(this.foldersListView_DoubleClick);

            // clearTextBoxButton
            this.clearTextBoxButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTextBoxButton.ForeColor = System.Drawing.Color.Red;
            this.clearTextBoxButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.Location = new System.Drawing.Point(707, 12);
            this.clearTextBoxButton.Name = "clearTextBoxButton";
            this.clearTextBoxButton.Size = new System.Drawing.Size(33, 21);
            this.clearTextBoxButton.TabIndex = 16;
            this.clearTextBoxButton.TabStop = false;
            this.clearTextBoxButton.Text = "X";
            this.clearTextBoxButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.UseVisualStyleBackColor = true;
            this.clearTextBoxButton.Click += new System.EventHandler(this.clearTextBoxButton_Click);

            // favoriteNameTextBox
            this.favoriteNameTextBox.Location = new System.Drawing.Point(12, 12);
            this.favoriteNameTextBox.Name = "favoriteNameTextBox";
            this.favoriteNameTextBox.Size = new System.Drawing.Size(728, 20);
            this.favoriteNameTextBox.TabIndex = 14;
            this.favoriteNameTextBox.TextChanged += new System.EventHandler(this.favoriteNameTextBox_TextChanged);

            // deleteFavoriteButton
            this.deleteFavoriteButton.Location = new System.Drawing.Point(199, 352);
            this.deleteFavoriteButton.Name = "deleteFavoriteButton";
            this.deleteFavoriteButton.Size = new System.Drawing.Size(166, 27);
            this.deleteFavoriteButton.TabIndex = 23;
            this.deleteFavoriteButton.Text = "&DELETE FAVORITE";
            this.deleteFavoriteButton.UseVisualStyleBackColor = true;
            this.deleteFavoriteButton.Click += new System.EventHandler(this.deleteFavoriteButton_Click);

            // editFolderDescriptionButton
            this.editFolderDescriptionButton.Location = new System.Drawing.Point(578, 352);
            this.editFolderDescriptionButton.Name = "editFolderDescriptionButton";
            this.editFolderDescriptionButton.Size = new System.Drawing.Size(162, 27);
            this.editFolderDescriptionButton.TabIndex = 24;
            this.editFolderDescriptionButton.Text = "&EDIT DESCRIPTION";
            this.editFolderDescriptionButton.UseVisualStyleBackColor = true;
            this.editFolderDescriptionButton.Click += new System.EventHandler(this.editFolderDescriptionButton_Click);

            // addShortcutButton
            this.addShortcutButton.Location = new System.Drawing.Point(391, 352);
            this.addShortcutButton.Name = "addShortcutButton";
            this.addShortcutButton.Size = new System.Drawing.Size(166, 27);
            this.addShortcutButton.TabIndex = 23;
            this.addShortcutButton.Text = "ASSIGN S&HORTCUT";
            this.addShortcutButton.UseVisualStyleBackColor = true;
            this.addShortcutButton.Click += new System.EventHandler(this.addShortcutButton_Click);

            // favoriteFolders
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 459);
            this.Controls.Add(this.editFolderDescriptionButton);
            this.Controls.Add(this.addShortcutButton);
            this.Controls.Add(this.deleteFavoriteButton);
            this.Controls.Add(this.addFavoriteButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.foldersListView);
            this.Controls.Add(this.clearTextBoxButton);
            this.Controls.Add(this.favoriteNameTextBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "favoriteFolders";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Favourite List - Folders";
            this.FormClosed += new FormClosedEventHandler(this.favoriteFolders_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
