/*
 * A Windows Forms file finder. The user picks a folder from a drive tree that expands on demand,
 * or from a favorites list kept in the registry. A background task then walks that folder
 * recursively, and the Excel, Word and PDF files it finds appear in a list that narrows as the
 * user types or ticks a file-type checkbox. The scan fills allFiles off the UI thread and posts
 * progress and completion back through BeginInvoke. Until the completion callback clears
 * isLoadingFiles, that flag blocks closing the form, expanding the tree and starting another scan.
 * Files open through the shell, and a file or folder can be saved as a favorite under the current
 * user's registry hive, with an optional password stored AES-encrypted as Base64.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing.Printing;

namespace getTemplatesList.Forms
{
	public partial class fileFinder : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every (file name, full path) pair found by the last completed scan. It is null before
        /// the first scan and while a scan runs, and the TextChanged handler checks for that.
        /// </summary>
        private (string Text, string FullPath)[] allFiles;
        /// <summary>
        /// The subset of allFiles that passes the current type and text filters, sorted by
        /// lower-cased name. It is rebuilt wholesale by UpdateFilteredFiles.
        /// </summary>
        private (string Text, string FullPath)[] filteredFiles;
        /// <summary>
        /// Root folder that the next scan walks. StartLoadingFiles treats an empty value as "no
        /// folder chosen yet".
        /// </summary>
        private string directoryPath;
        /// <summary>
        /// When true, opening a file with Enter, double-click or the Open button leaves the form
        /// open instead of closing it.
        /// </summary>
        private bool keepFormOpen;
        /// <summary>
        /// AES key bytes used by EncryptPassword, taken from the UTF-8 encoding of a fixed string.
        /// </summary>
        private static readonly byte[] EncryptionKey = System.Text.Encoding.UTF8.GetBytes("REPLACE_WITH_KEY");
        /// <summary>
        /// Registry subkeys under HKEY_CURRENT_USER: settings, favorite folders (value name =
        /// folder path, data = "name|description") and favorite documents (value name = file path,
        /// data = "name|encrypted password|description").
        /// </summary>
        private const string settingsRegistryPath = @"Software\RenmeTix\Settings";
        private const string RegistryPath = @"SOFTWARE\RenmeTix\Folders";
        private const string favoritesRegistryPath = @"SOFTWARE\RenmeTix\Favorites";
        private const string keepFormOpenValueName = "Keep Form Open";

        /// <summary>
        /// Paths already visited during the current scan. SearchFilesAsync skips a path it has
        /// seen, so a folder reached twice in one walk is listed once.
        /// </summary>
        private HashSet<string> processedDirectories = new HashSet<string>();
        /// <summary>
        /// True from the start of a scan until its completion callback runs. Close, Escape, tree
        /// expansion, tree Enter and the favorite actions all check it.
        /// </summary>
        private bool isLoadingFiles = false;
        /// <summary>
        /// Cache from a tree node's path to its sorted subfolder paths, filled the first time that
        /// node is expanded.
        /// </summary>
        private Dictionary<string, List<string>> folderStructure = new Dictionary<string, List<string>>();
        /// <summary>
        /// Node paths whose subfolders are already in folderStructure, so a later expansion
        /// rebuilds the node from the cache instead of reading the disk.
        /// </summary>
        private HashSet<string> expandedDirectories = new HashSet<string>();

        public bool showFavoritesFormState = false;

        /// <summary>
        /// Snapshot of the document list taken when a type checkbox is first ticked, so unticking
        /// can bring the full list back. UpdateListView empties it whenever the list is rebuilt
        /// from a new filter.
        /// </summary>
        private List<ListViewItem> savedListViewItems = new List<ListViewItem>();

        public fileFinder()
        {
            // All controls are created here, and every later call touches them, so this must run
            // first.
            InitializeComponent();
            LoadRegistrySettings();
            // Clears the designer placeholder text in progressLabel and empties all scan state,
            // before the desktop is set as the starting directoryPath.
            ResetFormState();
            SetInitialDirectoryPath();
            // Switches the document list from the designer's List view to Details with two
            // columns. The file name stays in column 0 (item Text), which the checkbox filters
            // match on.
            SetupListView();
            SetupFavoriteFoldersListView();
            PopulateTreeView();
            LoadFavoriteFolders();
            FormClosing += fileFinder_FormClosing;
            documentsListView.ColumnClick += DocumentsListView_ColumnClick;
            this.favoriteFolders.DoubleClick += new System.EventHandler(this.favoriteFolders_DoubleClick);
            SetupFavoriteFoldersContextMenu();
            this.selectFavoriteFolderButton.Click += new System.EventHandler(this.selectFavoriteFolderButton_Click);
            // No scan starts at construction. The list stays empty until a folder is chosen from
            // the tree or the favorites.
            templateNameTextBox.Focus();
        }

        private void LoadRegistrySettings()
        {
			// Missing settings default to "False". bool.Parse accepts "True" or "False" in any
			// letter case and throws FormatException on any other text.
			keepFormOpen = bool.Parse(RegistryHelper.ReadRegistryValue(settingsRegistryPath, keepFormOpenValueName, "False"));
		}

        private void ResetFormState()
        {
            allFiles = null;
            filteredFiles = null;
            directoryPath = string.Empty;
            processedDirectories.Clear();
            folderStructure.Clear();
            expandedDirectories.Clear();
            isLoadingFiles = false;
            templateNameTextBox.Clear();
            documentsListView.Items.Clear();
            progressLabel.Text = string.Empty;
        }

        private void fileFinder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close during a scan keeps the form, and the controls the background
            // task posts to, alive until the completion callback has run.
            if (isLoadingFiles)
            {
                e.Cancel = true;
                MessageBox.Show("Please wait until the file list is fully loaded before closing.", 
                                "Operation in Progress", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Escape closes the form, unless a scan is running. Returning true marks the key as
        /// handled either way, so it does not reach the focused control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (isLoadingFiles)
                {
                    MessageBox.Show("Please wait until the file list is fully loaded before closing.", 
                                    "Operation in Progress", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Information);
                    return true;
                }
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SetupListView()
        {
            documentsListView.View = View.Details;
            documentsListView.Columns.Clear();
            documentsListView.Columns.Add("File Name", 250);
            documentsListView.Columns.Add("File Location", 500);
        }

        private void SetupFavoriteFoldersListView()
        {
            this.favoriteFolders.View = View.Details;
            this.favoriteFolders.Columns.Clear();
            this.favoriteFolders.Columns.Add("Name", 150);
            this.favoriteFolders.Columns.Add("Description", 250);
            this.favoriteFolders.Columns.Add("Location", 300);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void clearTextBoxButton_Click(object sender, EventArgs e)
        {
            templateNameTextBox.Text = string.Empty;
            templateNameTextBox.Focus();
        }

        private void templateNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Typing before any scan, or after a scan that found nothing, leaves the list alone,
            // because there is nothing to filter.
            if (allFiles != null && allFiles.Length >= 1)
            {
                UpdateFilteredFiles();
            }
        }

        private void documentsListView_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedFile(true);
        }

        /// <summary>
        /// Ctrl+Enter opens the file but never closes the form; plain Enter follows the
        /// keepFormOpen setting. SuppressKeyPress keeps the list from also handling the key.
        /// </summary>
        private void documentsListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.Control)
            {
                OpenSelectedFile(false);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                OpenSelectedFile(true);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            OpenSelectedFile(true);
        }

        private void folderButton_Click(object sender, EventArgs e)
        {
            if (isLoadingFiles) return;

            // TreeNode.FullPath joins the texts of the node and its ancestors with the tree's path
            // separator. So the scanned path comes from the node labels rather than from the Tag
            // set in PopulateTreeNode.
            if (folderTreeView.SelectedNode != null && Directory.Exists(folderTreeView.SelectedNode.FullPath))
            {
                directoryPath = folderTreeView.SelectedNode.FullPath;
                LoadFiles();
            }
            else
            {
                MessageBox.Show("Please select a valid folder in the tree view.", 
                                "Invalid Selection", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning);
            }
        }

        private void selectFavoriteFolderButton_Click(object sender, EventArgs e)
        {
            if (isLoadingFiles) return;

            if (this.favoriteFolders.SelectedItems.Count > 0)
            {
                // Tag holds the folder path that LoadFavoriteFolders stored as the registry value
                // name.
                string selectedFolderPath = this.favoriteFolders.SelectedItems[0].Tag.ToString();
                if (Directory.Exists(selectedFolderPath))
                {
                    directoryPath = selectedFolderPath;
                    LoadFiles();
                }
                else
                {
                    MessageBox.Show("The folder does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Please select a folder from your favorites.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds filteredFiles from allFiles with two tests that must both pass. The type test
        /// uses the first ticked box in the order Excel, Word, PDF; with none ticked it accepts all
        /// eight listed extensions. The text test matches a case-insensitive substring of the name
        /// or the full path, and a blank box matches everything. For example, typing "budget" keeps
        /// "Q1 Budget.xlsx" but drops "budget.txt", whose extension is not in the list.
        /// </summary>
        private void UpdateFilteredFiles()
        {
            string filter = templateNameTextBox.Text.ToLower();
            filteredFiles = allFiles
                .Where(file =>
                {
                    bool fileTypeMatch = false;

                    if (excelCheckbox.Checked)
                    {
                        fileTypeMatch = file.Text.ToLower().EndsWith(".xls") ||
                                         file.Text.ToLower().EndsWith(".xlsx") ||
                                         file.Text.ToLower().EndsWith(".xlsm") ||
                                         file.Text.ToLower().EndsWith(".xltm");
                    }
                    else if (wordCheckbox.Checked)
                    {
                        fileTypeMatch = file.Text.ToLower().EndsWith(".doc") ||
                                        file.Text.ToLower().EndsWith(".docx") ||
                                        file.Text.ToLower().EndsWith(".docm");
                    }
                    else if (pdfCheckbox.Checked)
                    {
                        fileTypeMatch = file.Text.ToLower().EndsWith(".pdf");
                    }
                    else
                    {
                        fileTypeMatch = file.Text.ToLower().EndsWith(".xls") ||
                                         file.Text.ToLower().EndsWith(".xlsx") ||
                                         file.Text.ToLower().EndsWith(".xlsm") ||
                                         file.Text.ToLower().EndsWith(".xltm") ||
                                         file.Text.ToLower().EndsWith(".doc") ||
                                         file.Text.ToLower().EndsWith(".docx") ||
                                         file.Text.ToLower().EndsWith(".docm") ||
                                         file.Text.ToLower().EndsWith(".pdf");
                    }

                    // Because the full path is searched too, typing a folder name lists every file
                    // under that folder.
                    bool nameMatch = string.IsNullOrWhiteSpace(filter) ||
                                     file.Text.ToLower().Contains(filter) ||
                                     file.FullPath.ToLower().Contains(filter);

                    return fileTypeMatch && nameMatch;
                })
                .OrderBy(file => file.Text.ToLower())
                .ToArray();

            // The result is always shown in name order, even if a column click had sorted the list
            // differently.
            UpdateListView();
        }

        private void UpdateListView()
		{
            documentsListView.Items.Clear();
            // Clearing the snapshot here makes the next ticked checkbox capture this freshly
            // filtered list instead of an older one.
            savedListViewItems.Clear();
            foreach (var file in filteredFiles)
            {
                var item = new ListViewItem(new[] { file.Text, file.FullPath })
				{
                    // The full path in Tag is what OpenSelectedFile and addFavoriteButton_Click
                    // read back.
                    Tag = file.FullPath
                };
                documentsListView.Items.Add(item);
            }
            Debug.WriteLine($"ListView now contains {documentsListView.Items.Count} items.");
        }

        private void OpenSelectedFile(bool checkKeepFormOpen = true)
        {
            if (documentsListView.SelectedItems.Count > 0)
            {
                string selectedFile = documentsListView.SelectedItems[0].Tag.ToString();
                // UseShellExecute hands the path to the shell, so the file opens in whichever
                // application is registered for its extension.
                Process.Start(new ProcessStartInfo(selectedFile) { UseShellExecute = true });

                // Passing false (Ctrl+Enter) skips the close no matter what keepFormOpen says.
                if (checkKeepFormOpen && !keepFormOpen)
                {
                    Close();
                }
            }
        }

        private void SetInitialDirectoryPath()
        {
            directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// StartLoadingFiles posts work back with BeginInvoke, which needs a window handle. Before
        /// the handle exists, the start is deferred to the HandleCreated event.
        /// </summary>
        private void LoadFiles()
        {
            if (this.IsHandleCreated)
            {
                StartLoadingFiles();
            }
            else
            {
                this.HandleCreated += (s, e) => StartLoadingFiles();
            }
        }

        private void StartLoadingFiles()
        {
            // With no folder chosen, this falls back to the tree-selection check in
            // folderButton_Click, which either scans the selected node or shows the
            // invalid-selection message.
            if (string.IsNullOrEmpty(directoryPath))
            {
                folderButton_Click(this, EventArgs.Empty);
            }
            else
            {
                // Clearing the visited set lets the same root be scanned again. Resetting the
                // checkboxes means the refreshed list uses only the default extension filter.
                processedDirectories.Clear();
                allFiles = null;
                filteredFiles = null;
                excelCheckbox.Checked = false;
                wordCheckbox.Checked = false;
                pdfCheckbox.Checked = false;

                ToggleControls(false);

                isLoadingFiles = true;
                documentsListView.Items.Clear();
                documentsListView.Items.Add("File List Loading...");
                progressLabel.Text = "Currently Loading: ";

                // Task.Run with an async lambda returns the inner task, so the continuation waits
                // until the whole recursive walk is done. It then switches back to the UI thread
                // to clear the placeholder, re-enable the controls, drop the loading flag and
                // build the filtered list from allFiles.
                Task.Run(() => LoadFilesAsync(directoryPath))
                    .ContinueWith(t =>
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            documentsListView.Items.Clear();
                            progressLabel.Text = "Finished";
                            ToggleControls(true);
                            isLoadingFiles = false;
                            UpdateFilteredFiles();
                        }));
                    });
            }
        }

        private async Task LoadFilesAsync(string rootPath)
        {
            var allFilesList = new List<(string Text, string FullPath)>();

            await SearchFilesAsync(rootPath, "*.*", allFilesList);
            // Distinct drops identical (name, path) pairs before the array is published for the UI
            // thread to read.
            allFiles = allFilesList.Distinct().ToArray();

            // Focus is a UI call, so it is posted to the form's thread rather than made here on
            // the pool thread.
            this.BeginInvoke(new Action(() => templateNameTextBox.Focus()));
        }

        /// <summary>
        /// Depth-first walk: the files in one folder are collected, then each subfolder is recursed
        /// in turn. No call here actually yields, so the awaits complete synchronously and the
        /// whole walk runs on the pool thread started by Task.Run.
        /// </summary>
        private async Task SearchFilesAsync(string path, string searchPattern, List<(string Text, string FullPath)> allFilesList)
        {
            try
            {
                if (processedDirectories.Contains(path)) return;
                processedDirectories.Add(path);

                // Progress text is posted with BeginInvoke because this runs off the UI thread.
                // Each visited folder replaces the previous text.
                this.BeginInvoke(new Action(() => progressLabel.Text = "Currently Loading: " + path));

                // TopDirectoryOnly plus explicit recursion means a subfolder that cannot be read
                // stops only its own branch, not the whole scan. Every file is collected;
                // filtering by extension happens later in UpdateFilteredFiles.
                var files = Directory.GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly)
                                     .Select(file => (Text: Path.GetFileName(file), FullPath: file))
                                     .ToList();

                Debug.WriteLine($"Found {files.Count} files with pattern {searchPattern} in directory {path}");

                lock (allFilesList)
                {
                    allFilesList.AddRange(files);
                }

                var directories = Directory.GetDirectories(path);
                foreach (var directory in directories)
                {
                    // Access-denied folders are only written to the debug output so that the walk
                    // continues with the next sibling. Other errors go through LogError.
                    try
                    {
                        await SearchFilesAsync(directory, searchPattern, allFilesList);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Debug.WriteLine($"Access to directory '{directory}' failed: {ex.Message}");
                    }
                    catch (Exception ex)
                    {
                        LogError(ex);
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Debug.WriteLine($"Access to directory failed: {ex.Message}");
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Each click sorts that column ascending with a culture-aware, case-sensitive string
        /// compare. Clicking the same column again does not reverse the order. Column 0 is the file
        /// name and column 1 is the full path.
        /// </summary>
        private void DocumentsListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            documentsListView.ListViewItemSorter = new ListViewItemComparer(e.Column);
            documentsListView.Sort();
        }

        /// <summary>
        /// Compares two list items by the text of one sub-item. The column index comes from the
        /// ColumnClickEventArgs, and both columns exist on every item that UpdateListView adds.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private int col;

            public ListViewItemComparer(int column)
            {
                col = column;
            }

            public int Compare(object x, object y)
            {
                return string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
        }

        /// <summary>
        /// One switch for every interactive control, so the UI cannot start a second scan or edit
        /// filters while a scan runs. Focus returns to the search box in both states.
        /// </summary>
        private void ToggleControls(bool enable)
        {
            folderButton.Enabled = enable;
            templateNameTextBox.Enabled = enable;
            openButton.Enabled = enable;
            clearTextBoxButton.Enabled = enable;
            cancelButton.Enabled = enable;
            addFavoriteButton.Enabled = enable;
            folderTreeView.Enabled = enable;
            favoriteFolderButton.Enabled = enable;
            selectFavoriteFolderButton.Enabled = enable;
            this.favoriteFolders.Enabled = enable;
            excelCheckbox.Enabled = enable;
            wordCheckbox.Enabled = enable;
            pdfCheckbox.Enabled = enable;

            templateNameTextBox.Focus();
        }

        /// <summary>
        /// Saves the selected document as a favorite: the registry value name is its full path, and
        /// the data is "file name|encrypted password|description". An existing entry is caught
        /// before any prompt is shown, and an empty password after answering Yes cancels the whole
        /// add.
        /// </summary>
        private void addFavoriteButton_Click(object sender, EventArgs e)
        {
            if (documentsListView.SelectedItems.Count > 0)
            {
                try
                {
                    string selectedFile = documentsListView.SelectedItems[0].Tag.ToString();
                    string fileName = Path.GetFileName(selectedFile);

                    // CreateSubKey opens the favorites key, or creates it if it is not there yet,
                    // so the first favorite needs no setup.
                    using (var key = Registry.CurrentUser.CreateSubKey(favoritesRegistryPath))
                    {
                        if (key.GetValue(selectedFile) != null)
                        {
                            MessageBox.Show("This file is already in your favorites list.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Answering No leaves the password empty. EncryptPassword then returns an
                        // empty string, and the stored data becomes "name||description".
                        string password = string.Empty;
                        string fileDescription = Prompt.ShowDialog("Enter a description for the file:", "File Description");

                        if (MessageBox.Show("Is the file password protected?", "Password Protection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            password = Prompt.ShowDialog("Enter the password:", "Password Entry");
                            if (string.IsNullOrEmpty(password))
                            {
                                MessageBox.Show("Adding favorite has been canceled.", "Canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                        // The value is checked again just before writing, so an entry that
                        // appeared while the prompts were open is not overwritten.
                        if (key.GetValue(selectedFile) == null)
                        {
                            var encryptedPassword = EncryptPassword(password);
                            string registryValue = $"{fileName}|{encryptedPassword}|{fileDescription}";

                            key.SetValue(selectedFile, registryValue);
                            MessageBox.Show("Added to favorites successfully.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex);
                }
            }
        }

        /// <summary>
        /// Returns the Base64 text of the AES ciphertext of the UTF-8 password, or an empty string
        /// for null or empty input.
        /// </summary>
        private static string EncryptPassword(string plainText)
        {
            if (string.IsNullOrEmpty(plainText)) return string.Empty;

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = EncryptionKey;
                // The IV is set to a fresh 16-byte array, the AES block size.
                aesAlg.IV = new byte[16];

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // Disposing the writer also disposes the CryptoStream, which writes the final
                    // padded block. That is why the stream is read only after this using block
                    // ends.
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        /// <summary>
        /// Adds the folder selected in the tree to the favorite folders key with data "folder
        /// name|description". An existing path only shows a notice, and the list on screen is
        /// reloaded after a successful add.
        /// </summary>
        private void favoriteFolderButton_Click(object sender, EventArgs e)
        {
            if (isLoadingFiles)
            {
                MessageBox.Show("Please wait until the file list is fully loaded.", "Operation in Progress", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (folderTreeView.SelectedNode != null && Directory.Exists(folderTreeView.SelectedNode.FullPath))
            {
                string folderName = Path.GetFileName(folderTreeView.SelectedNode.FullPath);
                string folderPath = folderTreeView.SelectedNode.FullPath;

                try
                {
                    using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                    {
                        if (key.GetValue(folderPath) == null)
                        {
                            string folderDescription = Prompt.ShowDialog("Enter a description for the folder:", "Folder Description");

                            key.SetValue(folderPath, $"{folderName}|{folderDescription}");
                            MessageBox.Show("Folder added to favorites successfully");
                            LoadFavoriteFolders();
                        }
                        else
                        {
                            MessageBox.Show("This folder is already in your favorites list.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex);
                }
            }
            else
            {
                MessageBox.Show("Please select a valid folder in the tree view.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds the favorites list from the registry. Each value name, a folder path, becomes
        /// the Location column and the Tag. A missing key or empty data leaves no row.
        /// </summary>
        private void LoadFavoriteFolders()
        {
            this.favoriteFolders.Items.Clear();

            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                if (key != null)
                {
                    foreach (var valueName in key.GetValueNames())
                    {
                        var value = key.GetValue(valueName)?.ToString();
                        if (!string.IsNullOrEmpty(value))
                        {
                            // Splitting into at most two parts keeps any later '|' in the
                            // description. For example, "Reports|Monthly | quarterly" gives the
                            // name "Reports" and the description "Monthly | quarterly".
                            string[] parts = value.Split(new[] { '|' }, 2);
                            string defaultName = parts.Length > 0 ? parts[0] : "";
                            string description = parts.Length > 1 ? parts[1] : "";

                            var item = new ListViewItem(new[] { defaultName, description, valueName })
                            {
                                Tag = valueName
                            };
                            this.favoriteFolders.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the select-favorite button: the stored path is checked against the disk
        /// before a scan starts, so a folder deleted since it was favorited shows an error.
        /// </summary>
        private void favoriteFolders_DoubleClick(object sender, EventArgs e)
        {
            if (isLoadingFiles)
            {
                MessageBox.Show("Please wait until the file list is fully loaded.", "Operation in Progress", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (this.favoriteFolders.SelectedItems.Count > 0)
            {
                string selectedFolderPath = this.favoriteFolders.SelectedItems[0].Tag.ToString();
                if (Directory.Exists(selectedFolderPath))
                {
                    directoryPath = selectedFolderPath;
                    LoadFiles();
                }
                else
                {
                    MessageBox.Show("The folder does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void SetupFavoriteFoldersContextMenu()
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem removeMenuItem = new ToolStripMenuItem("Remove from Favorites");
            removeMenuItem.Click += new EventHandler(RemoveFavoriteFolder_Click);

            contextMenuStrip.Items.Add(removeMenuItem);
            this.favoriteFolders.ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Only the registry value is deleted, never the folder. Passing false to DeleteValue makes
        /// an already-missing value a no-op, and the list is reloaded afterwards.
        /// </summary>
        private void RemoveFavoriteFolder_Click(object sender, EventArgs e)
        {
            if (this.favoriteFolders.SelectedItems.Count > 0)
            {
                string folderPath = this.favoriteFolders.SelectedItems[0].Tag.ToString();

                DialogResult confirmResult = MessageBox.Show("Are you sure you want to remove this folder from favorites?", "Confirm Removal", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (confirmResult == DialogResult.Yes)
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
                    {
                        if (key != null)
                        {
                            key.DeleteValue(folderPath, false);
                            LoadFavoriteFolders();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a root node for each drive that is ready, with a "Loading..." placeholder child so
        /// the expand arrow appears before any folder has been read. Drives that are not ready,
        /// such as an empty optical drive, are left out.
        /// </summary>
        private void PopulateTreeView()
        {
            folderTreeView.Nodes.Clear();
            folderStructure.Clear();

            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.IsReady)
                {
                    var rootNode = new TreeNode(drive.Name)
                    {
                        Tag = drive.Name,
                        Nodes = { new TreeNode("Loading...") }
                    };
                    folderTreeView.Nodes.Add(rootNode);

                    folderStructure[drive.Name] = new List<string>();
                }
            }

            folderTreeView.BeforeExpand += FolderTreeView_BeforeExpand;
        }

        /// <summary>
        /// The first expansion of a node reads its subfolders from disk and records the path. Every
        /// later expansion rebuilds the children from the cached list. Folders created on disk
        /// after the first expansion therefore do not show up under that node.
        /// </summary>
        private void FolderTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (isLoadingFiles)
            {
                MessageBox.Show("Please wait until the file list is fully loaded.", "Operation in Progress", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }

            var node = e.Node;
            string nodePath = node.Tag.ToString();

            if (expandedDirectories.Contains(nodePath))
            {
                PopulateTreeNodeFromDictionary(node);
            }
            else
            {
                // Removes the placeholder, or any earlier children, before the real subfolders are
                // added.
                node.Nodes.Clear();
                PopulateTreeNode(node);
                expandedDirectories.Add(nodePath);
            }
        }

        /// <summary>
        /// Reads and sorts the node's subfolders, caches them in folderStructure, and adds a child
        /// for each one. A child gets its own placeholder only if it has subfolders of its own. A
        /// subfolder whose contents cannot be listed is left out of the tree, although it stays in
        /// the cache.
        /// </summary>
        private void PopulateTreeNode(TreeNode node)
        {
            try
            {
                string path = node.Tag.ToString();
                var subDirs = Directory.GetDirectories(path).OrderBy(d => d).ToArray();

                node.Nodes.Clear();

                folderStructure[path] = subDirs.ToList();

                foreach (var subDir in subDirs)
                {
                    try
                    {
                        var subNode = new TreeNode(Path.GetFileName(subDir)) { Tag = subDir };
                        // Probing one level down decides whether the expand arrow is shown,
                        // without reading the whole branch.
                        if (Directory.GetDirectories(subDir).Length > 0)
                            subNode.Nodes.Add(new TreeNode("Loading..."));
                        node.Nodes.Add(subNode);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        Debug.WriteLine($"Access to directory '{subDir}' is denied.");
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Debug.WriteLine($"Access to directory '{node.Tag}' is denied: {ex.Message}");
            }
            catch (PathTooLongException ex)
            {
                Debug.WriteLine($"The path '{node.Tag}' is too long: {ex.Message}");
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Rebuilds a node's children from the cached subfolder list. Unlike PopulateTreeNode, a
        /// subfolder that cannot be probed is still added, just without a placeholder. A path
        /// missing from the cache leaves the node empty.
        /// </summary>
        private void PopulateTreeNodeFromDictionary(TreeNode node)
        {
            string path = node.Tag.ToString();
            node.Nodes.Clear();

            if (folderStructure.ContainsKey(path))
            {
                foreach (var subDir in folderStructure[path])
                {
                    var subNode = new TreeNode(Path.GetFileName(subDir)) { Tag = subDir };

                    try
                    {
                        if (Directory.GetDirectories(subDir).Length > 0)
                            subNode.Nodes.Add(new TreeNode("Loading..."));
                    }
                    catch (UnauthorizedAccessException)
                    {
                        Debug.WriteLine($"Access to directory '{subDir}' is denied.");
                    }
                    catch (PathTooLongException ex)
                    {
                        Debug.WriteLine($"The path '{subDir}' is too long: {ex.Message}");
                    }
                    catch (Exception ex)
                    {
                        LogError(ex);
                    }

                    node.Nodes.Add(subNode);
                }
            }
        }

        private void folderTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, not just Enter, shows the wait message during a scan.
            if (isLoadingFiles)
            {
                MessageBox.Show("Please wait until the file list is fully loaded.", "Operation in Progress", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Enter on a tree node starts a scan, exactly like the Select Folder button.
            if (e.KeyCode == Keys.Enter)
            {
                if (folderTreeView.SelectedNode != null && Directory.Exists(folderTreeView.SelectedNode.FullPath))
                {
                    directoryPath = folderTreeView.SelectedNode.FullPath;
                    LoadFiles();
                }
                else
                {
                    MessageBox.Show("Please select a valid folder in the tree view.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Writes the message to the debug output and shows it in a dialog. This is the shared
        /// fallback for errors that are not access-denied.
        /// </summary>
        private void LogError(Exception ex)
        {
            Debug.WriteLine($"Error: {ex.Message}");
            MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The three type checkboxes act as one exclusive group that filters the rows already
        /// shown. Ticking with an empty list and no other box ticked is undone at once. Ticking one
        /// box unticks the others, and each untick runs that box's handler, which restores the
        /// snapshot first. For example, going from Word to Excel restores the full list, and then
        /// keeps only the Excel names.
        /// </summary>
        private void excelCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking here runs this handler again with Checked false. That reaches
            // RestoreOriginalList, which does nothing while the snapshot is empty.
            if (documentsListView.Items.Count == 0 && !wordCheckbox.Checked && !pdfCheckbox.Checked && ((CheckBox)sender).Checked)
            {
                ((CheckBox)sender).Checked = false;
            }
            else
            {
                if (((CheckBox)sender).Checked)
                {
                    wordCheckbox.Checked = false;
                    pdfCheckbox.Checked = false;

                    // The snapshot is taken only once per list build, so switching between types
                    // always filters the same full list instead of the last filtered view.
                    if (savedListViewItems.Count == 0)
                    {
                        savedListViewItems = documentsListView.Items.Cast<ListViewItem>().ToList();
                    }

                    // The match is on item Text, the file-name column, ignoring case, with the
                    // same four extensions that UpdateFilteredFiles uses for Excel.
                    var excelFiles = savedListViewItems
                        .Where(item => item.Text.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ||
                                       item.Text.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ||
                                       item.Text.EndsWith(".xlsm", StringComparison.OrdinalIgnoreCase) ||
                                       item.Text.EndsWith(".xltm", StringComparison.OrdinalIgnoreCase))
                        .ToList();

                    documentsListView.Items.Clear();
                    documentsListView.Items.AddRange(excelFiles.ToArray());
                }
                else
                {
                    RestoreOriginalList();
                }
            }
        }

        /// <summary>
        /// Same flow as the Excel handler, keeping names that end in .doc, .docx or .docm.
        /// </summary>
        private void wordCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (documentsListView.Items.Count == 0 && !excelCheckbox.Checked && !pdfCheckbox.Checked && ((CheckBox)sender).Checked)
            {
                ((CheckBox)sender).Checked = false;
            }
            else
            {
                if (((CheckBox)sender).Checked)
                {
                    excelCheckbox.Checked = false;
                    pdfCheckbox.Checked = false;

                    if (savedListViewItems.Count == 0)
                    {
                        savedListViewItems = documentsListView.Items.Cast<ListViewItem>().ToList();
                    }

                    var wordFiles = savedListViewItems
                        .Where(item => item.Text.EndsWith(".doc", StringComparison.OrdinalIgnoreCase) ||
                                       item.Text.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) ||
                                       item.Text.EndsWith(".docm", StringComparison.OrdinalIgnoreCase))
                        .ToList();

                    documentsListView.Items.Clear();
                    documentsListView.Items.AddRange(wordFiles.ToArray());
                }
                else
                {
                    RestoreOriginalList();
                }
            }
        }

        /// <summary>
        /// Same flow as the Excel handler, keeping only names that end in .pdf.
        /// </summary>
        private void pdfCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (documentsListView.Items.Count == 0 && !excelCheckbox.Checked && !wordCheckbox.Checked && ((CheckBox)sender).Checked)
            {
                ((CheckBox)sender).Checked = false;
            }
            else
            {
                if (((CheckBox)sender).Checked)
                {
                    excelCheckbox.Checked = false;
                    wordCheckbox.Checked = false;

                    if (savedListViewItems.Count == 0)
                    {
                        savedListViewItems = documentsListView.Items.Cast<ListViewItem>().ToList();
                    }

                    var pdfFiles = savedListViewItems
                        .Where(item => item.Text.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                        .ToList();

                    documentsListView.Items.Clear();
                    documentsListView.Items.AddRange(pdfFiles.ToArray());
                }
                else
                {
                    RestoreOriginalList();
                }
            }
        }

        /// <summary>
        /// Puts the snapshot rows back. With no snapshot, the list is left as it is, which covers
        /// an untick before any box captured one.
        /// </summary>
        private void RestoreOriginalList()
        {
            if (savedListViewItems.Count > 0)
            {
                documentsListView.Items.Clear();
                documentsListView.Items.AddRange(savedListViewItems.ToArray());
            }
        }

    }
}
