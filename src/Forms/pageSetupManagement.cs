/*
 * Shows the page-setup layouts kept as named values under one current-user Registry key, and lets
 * the user create, edit, rename or delete them or mark one as the favourite. The constructor
 * builds the controls, makes sure the key exists and then fills the list. Each handler that
 * changes the Registry calls PopulateLayoutsList afterwards, so the list matches the key again.
 * The favourite is a separate value under the settings key, read and written through
 * RegistryHelper and shown in bold. Rename, delete and favourite first require a selected row, and
 * rename and delete also re-check that the value still exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using getTemplatesList.UI;

namespace getTemplatesList.Forms
{
    /// <summary>
    /// A management UI for page-setup layouts stored in the Registry. Lists the saved layouts and lets you create,
    /// edit, rename or delete their records, and mark one as the favourite.
    /// </summary>
    public class pageSetupManagement : Form
    {
        /// <summary>
        /// Each value name under this current-user key is one layout name; the list shows those
        /// names, not their data.
        /// </summary>
        private const string RegistryPath = @"SOFTWARE\MCUtil\pageSetups";
        private const string ShortcutsPath = @"Software\MCUtil\Shortcuts";
        private const string SettingsPath = @"SOFTWARE\MCUtil\Settings";
        /// <summary>
        /// Name of the value under SettingsPath that holds the favourite layout's name.
        /// </summary>
        private const string FavoriteLayoutValue = "Favorite Layout";
        /// <summary>
        /// Created up front and used by the next Create click, which swaps in a fresh instance
        /// before showing this one.
        /// </summary>
        private Form layoutSelectionWindow = new layoutSelectionWindow();
        private ListView layoutsListView;
        private Button setFavoriteButton;
        private Button renameLayoutButton;
        private Button editLayoutButton;
        private Button deleteLayoutButton;
        private Button createLayoutButton;
        private Button closeButton;
        private System.ComponentModel.IContainer components = null;

        public pageSetupManagement()
        {
            // The controls must exist before styling and filling the list, because both use them.
            InitializeComponent();
            // Passes controls by name in three groups: the four action buttons, Close, and Delete.
            FormStyler.Apply(this, new FormStyleOptions(
                new string[] { "createLayoutButton", "editLayoutButton", "renameLayoutButton", "setFavoriteButton" },
                new string[] { "closeButton" },
                new string[] { "deleteLayoutButton" }));
            // Runs before the first fill so the key is present; PopulateLayoutsList still copes
            // with a missing key by leaving the list empty.
            InitializeRegistry();
            PopulateLayoutsList();
        }

        /// <summary>
        /// Opens the key for writing or creates it, then disposes the handle at once; only the
        /// creation matters.
        /// </summary>
        private void InitializeRegistry()
        {
            // Create the registry key if it doesn't exist
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, true) ??
                                   Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                // Ensure the key exists
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: it clears every row, then adds one row per value name
        /// under RegistryPath in the order GetValueNames returns them. It runs after every change,
        /// so no row stays stale.
        /// </summary>
        private void PopulateLayoutsList()
        {
            // Ensure columns exist
            if (layoutsListView.Columns.Count == 0)
            {
                // Added only once, since this method runs again after each change and would
                // otherwise stack columns.
                layoutsListView.Columns.Add("Layout Name", 220);
            }
            
            layoutsListView.Items.Clear();
            string favoriteLayout = RegistryHelper.ReadRegistryValue(SettingsPath, FavoriteLayoutValue);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                if (key != null)
                {
                    string[] valueNames = key.GetValueNames();
                    foreach (string layoutName in valueNames)
                    {
                        var item = new ListViewItem(layoutName);
                        // This is an ordinal, case-sensitive match: a stored favourite of "report"
                        // does not bold a value named "Report".
                        if (layoutName == favoriteLayout)
                        {
                            // Value names are unique, so at most one row is bold.
                            item.Font = new Font(layoutsListView.Font, FontStyle.Bold);
                        }
                        layoutsListView.Items.Add(item);
                    }
                }
            }
        }       
        
        /// <summary>
        /// Escape closes the window whichever control has focus; returning true marks the key as
        /// handled so it goes no further.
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
        
        #region Button Handlers
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }       
        
        private void createLayoutButton_Click(object sender, EventArgs e)
        {
            // The window made with this form is shown for the new layout, and a fresh one takes
            // its place for the next.
            using (Form window = layoutSelectionWindow)
            {
                // The field is replaced before the dialog opens, so the using block disposes only
                // the instance just shown, and the next click gets an unused window.
                layoutSelectionWindow = new layoutSelectionWindow();
                window.ShowDialog(this);
            }
            // A layout may have been saved in the dialog, so the list is rebuilt.
            PopulateLayoutsList();
        }

        private void editLayoutButton_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, SelectedItems holds zero or one row, and only the first is
            // used.
            if (layoutsListView.Items.Count == 0 || layoutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(
                    "Please select a layout to edit.",
                    "No Layout Selected",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            // Passes the selected layout name to the window's one-string constructor; the dialog
            // is disposed when it closes.
            using (Form window = new layoutSelectionWindow(layoutsListView.SelectedItems[0].Text))
            {
                window.ShowDialog(this);
            }
        }

        /// <summary>
        /// Renames a layout by copying its value data to a new value name and removing the old one,
        /// after checking the selection, that the value exists, and that the name is not a
        /// duplicate.
        /// </summary>
        private void renameLayoutButton_Click(object sender, EventArgs e)
        {
            // If the ListView is empty or nothing is selected, show a message
            if (layoutsListView.Items.Count == 0 || layoutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(
                    "Please select a layout to rename.",
                    "No Layout Selected",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            // Get the currently selected layout name
            string currentName = layoutsListView.SelectedItems[0].Text;

            // Open the registry to rename
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, writable: true))
            {
                // If key is null or the currentName is no longer valid, warn and return
                if (key == null || key.GetValue(currentName) == null)
                {
                    MessageBox.Show(
                        "The selected layout no longer exists in the registry.",
                        "Layout Not Found",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    // The selected row is stale, so the list is refilled from the Registry.
                    PopulateLayoutsList(); // Refresh
                    return;
                }
                
                // Builds a small modal prompt in code, prefilled with the current name.
                using (Form renameForm = new Form())
                {
                    renameForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                    renameForm.MaximizeBox = false;
                    renameForm.MinimizeBox = false;
                    renameForm.StartPosition = FormStartPosition.CenterParent;
                    renameForm.Text = "Rename Layout";
                    renameForm.Size = new Size(300, 150);

                    Label lbl = new Label() { Left = 20, Top = 20, Text = "Enter new name:" };
                    TextBox txt = new TextBox() { Left = 20, Top = 45, Width = 240, Text = currentName };
                    // Setting DialogResult on the buttons makes a click close the prompt with that
                    // result, with no handler needed.
                    Button okBtn = new Button() { Text = "OK", Left = 85, Top = 75, DialogResult = DialogResult.OK };
                    Button cancelBtn = new Button() { Text = "Cancel", Left = 165, Top = 75, DialogResult = DialogResult.Cancel };

                    renameForm.Controls.AddRange(new Control[] { lbl, txt, okBtn, cancelBtn });
                    // Enter presses OK and Escape presses Cancel.
                    renameForm.AcceptButton = okBtn;
                    renameForm.CancelButton = cancelBtn;

                    // Cancelled, empty or whitespace-only input does nothing.
                    if (renameForm.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(txt.Text))
                    {
                        // Surrounding spaces are dropped, so "  Draft " becomes "Draft"; if that
                        // equals the current name exactly, nothing changes.
                        string newName = txt.Text.Trim();
                        if (newName != currentName)
                        {
                            // Registry value names ignore case, so a change of case alone finds
                            // the layout itself and is no duplicate.
                            bool caseOnly = string.Equals(newName, currentName, StringComparison.OrdinalIgnoreCase);
                            // Check duplicates
                            if (!caseOnly && key.GetValue(newName) != null)
                            {
                                // Nothing is renamed and the prompt is gone; for example, renaming
                                // "Draft" to "Final" while "Final" exists stops here.
                                MessageBox.Show("A layout with this name already exists.",
                                    "Duplicate Name",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }
                            try
                            {
                                // Retrieve the old value
                                object oldValue = key.GetValue(currentName);

                                // Rename by setting the new value and deleting the old
                                // A change of case alone would be written into the old value, so
                                // that value is deleted first.
                                if (caseOnly) key.DeleteValue(currentName);
                                // For example, "Draft" to "draft": the data is read first, "Draft"
                                // is deleted, then the data is written under "draft".
                                key.SetValue(newName, oldValue);
                                // Otherwise the new value is written before the old one is
                                // deleted, so a failure while writing leaves the original record
                                // in place under its old name.
                                if (!caseOnly) key.DeleteValue(currentName);

                                // Refresh the ListView
                                PopulateLayoutsList();
                            }
                            catch (Exception ex)
                            {
                                // Any Registry error during the rename is shown, and the list is
                                // left as it was.
                                MessageBox.Show($"Error renaming layout: {ex.Message}",
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Deletes the selected layout's value, but only after the user confirms and the value is
        /// still present.
        /// </summary>
        private void deleteLayoutButton_Click(object sender, EventArgs e)
        {
            // Check if ListView is empty or nothing is selected
            if (layoutsListView.Items.Count == 0 || layoutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(
                    "Please select a layout to delete.",
                    "No Layout Selected",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            // Get selected layout name
            string selectedLayoutName = layoutsListView.SelectedItems[0].Text;

            // Confirm with the user
            DialogResult confirm = MessageBox.Show(
                $"Are you sure you want to delete the layout '{selectedLayoutName}'?",
                "Confirm Deletion",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning
            );

            // Any answer other than Yes leaves the Registry untouched.
            if (confirm == DialogResult.Yes)
            {
                // Open registry key for writing
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath, writable: true))
                {
                    // Checked again here because the row may no longer match the Registry.
                    if (key == null || key.GetValue(selectedLayoutName) == null)
                    {
                        // If the key was removed externally, notify the user
                        MessageBox.Show(
                            "The selected layout no longer exists in the registry.",
                            "Layout Not Found",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                        return;
                    }

                    // Delete the registry value
                    try
                    {
                        // Only the value is removed; the layouts key itself stays.
                        key.DeleteValue(selectedLayoutName);

                        // Refresh the ListView
                        PopulateLayoutsList();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            $"Error deleting layout: {ex.Message}",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Stores the selected name as the favourite, replacing any earlier one, then refills the
        /// list so the bold moves to the new row.
        /// </summary>
        private void setFavoriteButton_Click(object sender, EventArgs e)
        {
            if (layoutsListView.Items.Count == 0 || layoutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(
                    "Please select a layout to set as favorite.",
                    "No Layout Selected",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            RegistryHelper.WriteRegistryValue(SettingsPath, FavoriteLayoutValue, layoutsListView.SelectedItems[0].Text);
            PopulateLayoutsList();
        }
        #endregion
        /// <summary>
        /// Disposes the designer container when disposing; the base Form disposes the controls in
        /// Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutsListView = new System.Windows.Forms.ListView();
            this.setFavoriteButton = new System.Windows.Forms.Button();
            this.renameLayoutButton = new System.Windows.Forms.Button();
            this.editLayoutButton = new System.Windows.Forms.Button();
            this.deleteLayoutButton = new System.Windows.Forms.Button();
            this.createLayoutButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // layoutsListView
            // 
            this.layoutsListView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.layoutsListView.FullRowSelect = true;
            this.layoutsListView.HideSelection = false;
            this.layoutsListView.Location = new System.Drawing.Point(12, 12);
            this.layoutsListView.MultiSelect = false;
            this.layoutsListView.Name = "layoutsListView";
            this.layoutsListView.Size = new System.Drawing.Size(369, 345);
            this.layoutsListView.TabIndex = 1;
            this.layoutsListView.UseCompatibleStateImageBehavior = false;
            this.layoutsListView.View = System.Windows.Forms.View.Details;
            // 
            // setFavoriteButton
            // 
            this.setFavoriteButton.Location = new System.Drawing.Point(399, 128);
            this.setFavoriteButton.Name = "setFavoriteButton";
            this.setFavoriteButton.Size = new System.Drawing.Size(91, 23);
            this.setFavoriteButton.TabIndex = 2;
            this.setFavoriteButton.Text = "Set As Favorite";
            this.setFavoriteButton.UseVisualStyleBackColor = true;
            this.setFavoriteButton.Click += new System.EventHandler(this.setFavoriteButton_Click);
            // 
            // renameLayoutButton
            // 
            this.renameLayoutButton.Location = new System.Drawing.Point(399, 70);
            this.renameLayoutButton.Name = "renameLayoutButton";
            this.renameLayoutButton.Size = new System.Drawing.Size(91, 23);
            this.renameLayoutButton.TabIndex = 3;
            this.renameLayoutButton.Text = "Rename";
            this.renameLayoutButton.UseVisualStyleBackColor = true;
            this.renameLayoutButton.Click += new System.EventHandler(this.renameLayoutButton_Click);
            // 
            // editLayoutButton
            // 
            this.editLayoutButton.Location = new System.Drawing.Point(399, 41);
            this.editLayoutButton.Name = "editLayoutButton";
            this.editLayoutButton.Size = new System.Drawing.Size(91, 23);
            this.editLayoutButton.TabIndex = 4;
            this.editLayoutButton.Text = "Edit";
            this.editLayoutButton.UseVisualStyleBackColor = true;
            this.editLayoutButton.Click += new System.EventHandler(this.editLayoutButton_Click);
            // 
            // deleteLayoutButton
            // 
            this.deleteLayoutButton.Location = new System.Drawing.Point(399, 99);
            this.deleteLayoutButton.Name = "deleteLayoutButton";
            this.deleteLayoutButton.Size = new System.Drawing.Size(91, 23);
            this.deleteLayoutButton.TabIndex = 5;
            this.deleteLayoutButton.Text = "Delete";
            this.deleteLayoutButton.UseVisualStyleBackColor = true;
            this.deleteLayoutButton.Click += new System.EventHandler(this.deleteLayoutButton_Click);
            // 
            // createLayoutButton
            // 
            this.createLayoutButton.Location = new System.Drawing.Point(399, 12);
            this.createLayoutButton.Name = "createLayoutButton";
            this.createLayoutButton.Size = new System.Drawing.Size(91, 23);
            this.createLayoutButton.TabIndex = 6;
            this.createLayoutButton.Text = "Create";
            this.createLayoutButton.UseVisualStyleBackColor = true;
            this.createLayoutButton.Click += new System.EventHandler(this.createLayoutButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(12, 390);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(91, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // pageSetupManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 441);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.createLayoutButton);
            this.Controls.Add(this.deleteLayoutButton);
            this.Controls.Add(this.editLayoutButton);
            this.Controls.Add(this.renameLayoutButton);
            this.Controls.Add(this.setFavoriteButton);
            this.Controls.Add(this.layoutsListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "pageSetupManagement";
            this.Text = "Keep My Layout";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
