/*
 * Lets the user review, reassign and delete the keyboard shortcuts stored in the registry, and
 * records the key combination for a new item. On Load it turns off every keyboard shortcut of the
 * running module and fills the list from ShortcutInfo.ReadAll. Assigning goes through
 * CaptureShortcut, a modal dialog that turns the pressed keys into text with FormatShortcut, and
 * CaptureShortcutWithNumpadCheck then writes the value. After each write or delete the list is
 * rebuilt from the registry rather than edited in place. On close the module's shortcuts are
 * turned back on and rebuilt, and a hidden owner form is shown again.
 */
using AddinExpress.MSO;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace getTemplatesList.Forms
{
    /// <summary>
    /// Lists the keyboard shortcuts stored under ShortcutInfo.RegistryPath, assigns a new key to
    /// one or deletes it, and captures the key combination for a favourite folder or file. Each
    /// value is named by the item's location (an App's command) and holds
    /// "Type|DisplayName|ShortcutKey", as quickFiles reads it.
    /// </summary>
    public class shortcutsManagement : Form
    {
        /// <summary>
        /// Read-only after construction; it is used as a fallback owner for the capture dialog and
        /// is shown again in FormClosed.
        /// </summary>
        private readonly Form ownerForm;
        private ListView shortcutsListView;
        private Button assignShortcutButton;
        private Button deleteShortcutButton;
        private Button closeButton;
        /// <summary>
        /// Stays null, because InitializeComponent creates no components, so the Dispose override
        /// only reaches base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// owner may be null. An owner that hid itself is shown again when this window closes.
        /// </summary>
        public shortcutsManagement(Form owner)
        {
            ownerForm = owner;
            InitializeComponent();
        }

        /// <summary>
        /// Escape closes this window and returns true so the key goes no further. While the capture
        /// dialog is open, Escape goes to that dialog's KeyDown handler instead.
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
        /// The sub-item order Type, DisplayName, ShortcutKey, Name must match the column order set
        /// in InitializeComponent. Each item's Tag keeps its ShortcutInfo so that the buttons can
        /// read the stored value name. BeginUpdate and EndUpdate keep the list from redrawing once
        /// per item.
        /// </summary>
        private void LoadShortcuts()
        {
            shortcutsListView.BeginUpdate();
            shortcutsListView.Items.Clear();
            foreach (ShortcutInfo shortcut in ShortcutInfo.ReadAll())
            {
                var item = new ListViewItem(new[] { shortcut.Type, shortcut.DisplayName, shortcut.ShortcutKey, shortcut.Name })
                {
                    Tag = shortcut
                };
                shortcutsListView.Items.Add(item);
            }
            shortcutsListView.EndUpdate();
        }

        /// <summary>
        /// Asks for the item's key combination and stores it. itemType is File, Folder or App in
        /// any case; an App is stored under its command. Returns false when nothing was stored.
        /// </summary>
        public bool CaptureShortcutWithNumpadCheck(string itemLocation, string itemName, string itemType, string command, bool isUriScheme)
        {
            string shortcutKey = CaptureShortcut(itemName);
            if (shortcutKey == null)
            {
                return false;
            }

            // Normalises the case so that "FOLDER" or "folder" is stored as "Folder", and the App
            // check on the next line matches in any case. itemType must have at least one
            // character.
            string type = char.ToUpper(itemType[0]) + itemType.Substring(1).ToLower();
            // For an App the value name is the command, and for a File or Folder it is the
            // location. SetValue replaces a value of the same name, so an item has at most one
            // shortcut.
            string valueName = type == "App" ? command : itemLocation;
            // CreateSubKey opens the key, or creates it on the first shortcut, with write access.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ShortcutInfo.RegistryPath))
            {
                key.SetValue(valueName, $"{type}|{itemName}|{shortcutKey}");
            }
            return true;
        }

        public bool AddNewFileShortcut(string fileLocation, string fileName)
        {
            return CaptureShortcutWithNumpadCheck(fileLocation, fileName, "File", null, false);
        }

        /// <summary>
        /// Shows a small modal dialog that waits for a key combination. Escape or closing it gives
        /// null; a numpad key is refused and the dialog keeps waiting.
        /// </summary>
        private string CaptureShortcut(string itemName)
        {
            string captured = null;
            using (Form captureForm = new Form())
            {
                captureForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                captureForm.MaximizeBox = false;
                captureForm.MinimizeBox = false;
                captureForm.ShowInTaskbar = false;
                captureForm.StartPosition = FormStartPosition.CenterParent;
                captureForm.Text = "Assign Shortcut";
                captureForm.Size = new Size(340, 130);
                captureForm.KeyPreview = true;
                captureForm.Controls.Add(new Label()
                {
                    Left = 20,
                    Top = 20,
                    Width = 290,
                    Height = 50,
                    Text = $"Press the key combination for {itemName}.\nPress Esc to cancel."
                });

                captureForm.KeyDown += (s, e) =>
                {
                    // Stops every key press, including Escape and numpad keys, from reaching the
                    // dialog's label or its owner.
                    e.SuppressKeyPress = true;
                    if (e.KeyCode == Keys.Escape)
                    {
                        captureForm.DialogResult = DialogResult.Cancel;
                    }
                    else if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.Divide)
                    {
                        MessageBox.Show("Numpad keys cannot be used for shortcuts. Please use the number keys in the row above the letters instead.",
                            "Numpad Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu)
                    {
                        // KeyData carries the modifier flags together with the key, so
                        // Ctrl+Shift+F5 becomes "Ctrl+Shift+F5".
                        captured = FormatShortcut(e.KeyData);
                        captureForm.DialogResult = DialogResult.OK;
                    }
                };

                // Owns the dialog with this window if it is visible, else with a visible
                // ownerForm, else with no owner, so that CenterParent centres it over a window the
                // user can see.
                Form dialogOwner = Visible ? this : (ownerForm != null && ownerForm.Visible ? ownerForm : null);
                captureForm.ShowDialog(dialogOwner);
            }
            return captured;
        }

        /// <summary>
        /// Modifiers first, then the key, with the digit keys as digits: Ctrl+D1 gives "Ctrl+1".
        /// </summary>
        private static string FormatShortcut(Keys keyData)
        {
            // Masking with KeyCode removes the modifier flags and leaves only the pressed key.
            Keys key = keyData & Keys.KeyCode;
            string text = string.Empty;
            if ((keyData & Keys.Control) != 0) text += "Ctrl+";
            if ((keyData & Keys.Shift) != 0) text += "Shift+";
            if ((keyData & Keys.Alt) != 0) text += "Alt+";
            // Keys.D0 to Keys.D9 have the character codes of '0' to '9', so the cast gives the
            // digit. Any other key gives its enum name, so Keys.A gives "A" and Keys.F5 gives
            // "F5".
            return text + (key >= Keys.D0 && key <= Keys.D9 ? ((char)key).ToString() : key.ToString());
        }

        private void assignShortcutButton_Click(object sender, EventArgs e)
        {
            if (shortcutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a shortcut first.", "No Shortcut Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var shortcut = (ShortcutInfo)shortcutsListView.SelectedItems[0].Tag;
            // Passes the stored Name as both the location and the command, so the value name stays
            // the same whatever the Type. The entry is overwritten in place and keeps its Type and
            // DisplayName.
            if (CaptureShortcutWithNumpadCheck(shortcut.Name, shortcut.DisplayName, shortcut.Type, shortcut.Name, false))
            {
                LoadShortcuts();
            }
        }

        private void deleteShortcutButton_Click(object sender, EventArgs e)
        {
            if (shortcutsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a shortcut first.", "No Shortcut Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var shortcut = (ShortcutInfo)shortcutsListView.SelectedItems[0].Tag;
            // Opened writable. If the key does not exist, key is null and nothing is deleted. The
            // false argument makes a missing value no error.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ShortcutInfo.RegistryPath, true))
            {
                key?.DeleteValue(shortcut.Name, false);
            }
            LoadShortcuts();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void shortcutsManagement_Load(object sender, EventArgs e)
        {
            // The module's shortcuts are off while this window is open, so that the keys being
            // assigned do not fire.
            if (AddinModule.CurrentInstance != null)
            {
                foreach (ADXKeyboardShortcut shortcut in AddinModule.CurrentInstance.KeyboardShortcuts)
                {
                    shortcut.Enabled = false;
                }
            }
            LoadShortcuts();
        }

        private void shortcutsManagement_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Turning the shortcuts back on comes first. InitializeShortcuts then rebuilds them
            // from the registry, as AddinModuleTests shows, so keys assigned or deleted here take
            // effect.
            AddinModule.CurrentInstance?.EnableAllShortcuts();
            AddinModule.CurrentInstance?.InitializeShortcuts();
            // Shows the owner again only if it still exists and was hidden.
            if (ownerForm != null && !ownerForm.IsDisposed && !ownerForm.Visible)
            {
                ownerForm.Show();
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
        /// Lays out the list and the three buttons; the &amp; in each caption marks its Alt access
        /// key.
        /// </summary>
        private void InitializeComponent()
        {
            this.shortcutsListView = new System.Windows.Forms.ListView();
            this.assignShortcutButton = new System.Windows.Forms.Button();
            this.deleteShortcutButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // shortcutsListView
            this.shortcutsListView.Columns.Add("Type", 70);
            this.shortcutsListView.Columns.Add("Name", 170);
            this.shortcutsListView.Columns.Add("Shortcut", 100);
            this.shortcutsListView.Columns.Add("Location", 300);
            this.shortcutsListView.FullRowSelect = true;
            this.shortcutsListView.HideSelection = false;
            this.shortcutsListView.Location = new System.Drawing.Point(12, 12);
            this.shortcutsListView.MultiSelect = false;
            this.shortcutsListView.Name = "shortcutsListView";
            this.shortcutsListView.Size = new System.Drawing.Size(660, 300);
            this.shortcutsListView.TabIndex = 0;
            this.shortcutsListView.View = System.Windows.Forms.View.Details;

            // assignShortcutButton
            this.assignShortcutButton.Location = new System.Drawing.Point(12, 324);
            this.assignShortcutButton.Name = "assignShortcutButton";
            this.assignShortcutButton.Size = new System.Drawing.Size(150, 27);
            this.assignShortcutButton.TabIndex = 1;
            this.assignShortcutButton.Text = "ASSIGN S&HORTCUT";
            this.assignShortcutButton.UseVisualStyleBackColor = true;
            this.assignShortcutButton.Click += new System.EventHandler(this.assignShortcutButton_Click);

            // deleteShortcutButton
            this.deleteShortcutButton.Location = new System.Drawing.Point(174, 324);
            this.deleteShortcutButton.Name = "deleteShortcutButton";
            this.deleteShortcutButton.Size = new System.Drawing.Size(150, 27);
            this.deleteShortcutButton.TabIndex = 2;
            this.deleteShortcutButton.Text = "&DELETE SHORTCUT";
            this.deleteShortcutButton.UseVisualStyleBackColor = true;
            this.deleteShortcutButton.Click += new System.EventHandler(this.deleteShortcutButton_Click);

            // closeButton
            this.closeButton.Location = new System.Drawing.Point(566, 324);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(106, 27);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "&CLOSE";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);

            // shortcutsManagement
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 363);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.deleteShortcutButton);
            this.Controls.Add(this.assignShortcutButton);
            this.Controls.Add(this.shortcutsListView);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "shortcutsManagement";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Manage Shortcuts";
            this.Load += new System.EventHandler(this.shortcutsManagement_Load);
            this.FormClosed += new FormClosedEventHandler(this.shortcutsManagement_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
