/*
 * Shows the current user's shortcuts, read from the registry, in a window grouped by type, and can
 * write the same list to a PDF. LoadShortcuts fills the shared shortcuts list, and both
 * DisplayShortcuts and CreatePdf read it, so a fresh load must come before either. Loading and
 * drawing both run each time the form's visibility changes, which happens when it is shown and
 * when it is hidden. The manage button hides this form and opens a management form that is given
 * this one. When this form closes, the add-in module is asked to initialize its shortcuts.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace getTemplatesList.Forms
{
    public class quickFiles : Form
    {
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER. Each value in it holds one shortcut.
        /// </summary>
        private const string ShortcutsPath = @"Software\MCUtil\Shortcuts";
        /// <summary>
        /// Refilled on every load and then read by the label builder and the PDF writer.
        /// </summary>
        private List<ShortcutInfo> shortcuts = new List<ShortcutInfo>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shortcuts are not loaded here. The first load happens when the form becomes visible.
        /// </summary>
        public quickFiles()
        {
            InitializeComponent();
            InitializeFormControls();
            this.KeyPreview = true;
        }

        /// <summary>
        /// KeyPreview lets Escape close the form and Ctrl+P open the print dialog even when a child
        /// control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            else if (keyData == (Keys.P | Keys.Control))
            {
                BtnPrint_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitializeFormControls()
        {
            TableLayoutPanel mainLayout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                RowCount = 2,
                Padding = new Padding(10)
            };

            // Row 0 takes all space left over from the fixed 40-pixel button row in row 1.
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 40
            };

            Button btnPrint = new Button { Text = "Print to PDF", Width = 100 };
            btnPrint.Click += BtnPrint_Click;

            Button btnClose = new Button { Text = "Close", Width = 100 };
            btnClose.Click += (s, e) => this.Close();

            Button btnManageShortcuts = new Button { Text = "&Manage Shortcuts", Width = 120, Dock = DockStyle.Left };
            btnManageShortcuts.Click += new EventHandler(this.manageShortcutsButton_Click);

            // With RightToLeft flow, Close sits at the far right and Print to its left. The manage
            // button is added afterwards, so it comes next to the left.
            buttonPanel.Controls.AddRange(new Control[] { btnClose, btnPrint });
            buttonPanel.Controls.Add(btnManageShortcuts);

            // The shortcuts panel must be added before the button row. DisplayShortcuts finds it
            // as the first Panel in this layout, and FlowLayoutPanel is also a Panel.
            mainLayout.Controls.Add(CreateShortcutsPanel(), 0, 0);
            mainLayout.Controls.Add(buttonPanel, 0, 1);

            this.Controls.Add(mainLayout);
        }

        public void LoadShortcuts()
        {
            // The list is cleared first, so a missing registry key leaves it empty rather than
            // stale.
            shortcuts.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ShortcutsPath))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        string value = key.GetValue(name)?.ToString() ?? "";
                        string[] parts = value.Split('|');
                        // Each registry value is read as "Type|DisplayName|ShortcutKey" under a
                        // value name. For example, "File|Report|Ctrl+1" under the name C:\r.xlsx
                        // gives a File entry whose path is C:\r.xlsx. Other values are skipped.
                        if (parts.Length < 3) continue;
                        // For App entries Path is left empty, so no path in parentheses is shown
                        // or printed for them. Every other type uses the value name as its path.
                        var shortcut = new ShortcutInfo
                        {
                            Name = name,
                            Type = parts[0],
                            DisplayName = parts[1],
                            ShortcutKey = parts[2],
                            Path = parts[0] != "App" ? name : String.Empty  
                        };
                        shortcuts.Add(shortcut);
                    }
                }
            }
        }

        private Panel CreateShortcutsPanel()
        {
            Panel panel = new Panel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(10)
            };
            return panel;
        }

        public void DisplayShortcuts()
        {
            // This takes the first TableLayoutPanel on the form and then its first Panel, which is
            // the shortcuts panel added in InitializeFormControls.
            Panel mainPanel = this.Controls.OfType<TableLayoutPanel>().First()
                                  .Controls.OfType<Panel>().First();
            // The old labels are disposed with the bold fonts of their headers; the others use
            // the form's font.
            foreach (Control oldLabel in mainPanel.Controls.Cast<Control>().ToList())
            {
                if (oldLabel.Font != this.Font) oldLabel.Font.Dispose();
                oldLabel.Dispose();
            }
            mainPanel.Controls.Clear();

            // GroupBy keeps the order in which each type first appears in the list, so headers
            // follow the registry value order.
            var groupedShortcuts = shortcuts.GroupBy(s => s.Type);
            // Labels are placed by hand. A header adds 25, each entry adds 20 and is indented to
            // x=20, and each group adds 10 more. For groups of two and one entries, the headers
            // sit at y=10 and y=85, and the entries at y=35, y=55 and y=110.
            int yPos = 10;

            foreach (var group in groupedShortcuts)
            {
                string headerText = GetHeaderText(group.Key);

                Label headerLabel = new Label
                {
                    Text = $"{headerText} Shortcuts",
                    Font = new System.Drawing.Font(this.Font, FontStyle.Bold),
                    Location = new Point(10, yPos),
                    AutoSize = true
                };
                mainPanel.Controls.Add(headerLabel);
                yPos += 25;

                foreach (var shortcut in group)
                {
                    Label shortcutLabel = new Label
                    {
                        Text = $"{shortcut.DisplayName} - {shortcut.ShortcutKey}",
                        Location = new Point(20, yPos),
                        AutoSize = true
                    };

                    if (!String.IsNullOrEmpty(shortcut.Path))
                    {
                        shortcutLabel.Text += $" ({shortcut.Path})";
                    }

                    mainPanel.Controls.Add(shortcutLabel);
                    yPos += 20;
                }

                yPos += 10;
            }
        }

        /// <summary>
        /// The three known types map to their upper-case form, and any other type is upper-cased as
        /// well.
        /// </summary>
        private string GetHeaderText(string type)
        {
            switch (type)
            {
                case "File":
                    return "FILE";
                case "Folder":
                    return "FOLDER";
                case "App":
                    return "APP";
                default:
                    return type.ToUpper();
            }
        }

        private void BtnPrint_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = "PDF files (*.pdf)|*.pdf",
                DefaultExt = "pdf"
            };

            // The PDF is written only when the user confirms a file name. Cancelling does nothing.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                CreatePdf(sfd.FileName);
            }
        }

        private void CreatePdf(string fileName)
        {
            // FileMode.Create overwrites a file that already exists at the chosen path.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                Document doc = new Document();
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();

                // The grouping and the entry text match DisplayShortcuts, so the PDF mirrors the
                // window apart from layout and fonts.
                var groupedShortcuts = shortcuts.GroupBy(s => s.Type);

                foreach (var group in groupedShortcuts)
                {
                    string headerText = GetHeaderText(group.Key);

                    doc.Add(new Paragraph($"{headerText} Shortcuts")
                    {
                        SpacingAfter = 10
                    });

                    foreach (var shortcut in group)
                    {
                        string shortcutLabel = $"{shortcut.DisplayName} - {shortcut.ShortcutKey}";
                        if (!string.IsNullOrEmpty(shortcut.Path))
                        {
                            shortcutLabel += $" ({shortcut.Path})";
                        }

                        doc.Add(new Paragraph(shortcutLabel)
                        {
                            IndentationLeft = 20
                        });
                    }

                    // A paragraph holding a single space serves as a blank line between groups.
                    doc.Add(new Paragraph(" "));
                }

                // The document is closed inside the using block, so it is finished while the file
                // stream is still open.
                doc.Close();
            }
        }

        /// <summary>
        /// Hiding this form raises VisibleChanged, and when the form is shown again, a fresh load
        /// from the registry picks up changes made in the management form.
        /// </summary>
        private void manageShortcutsButton_Click(object sender, EventArgs e)
        {
            Forms.shortcutsManagement managementForm = new Forms.shortcutsManagement(this);
            this.Hide();
            managementForm.Show();
        }

        /// <summary>
        /// Runs on both show and hide, so the list and labels are rebuilt each time.
        /// </summary>
        private void quickFiles_VisibleChanged(object sender, EventArgs e)
        {
            LoadShortcuts();
            DisplayShortcuts();
        }

        private void quickFiles_FormClosed(object sender, FormClosedEventArgs e)
        {
            AddinModule.CurrentInstance.InitializeShortcuts();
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
        /// The form is a fixed 800 by 450 window that cannot be resized. This method wires
        /// FormClosed and VisibleChanged, which drive notification and loading.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // quickFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "quickFiles";
            this.ShowIcon = false;
            this.Text = "Shortcuts";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.quickFiles_FormClosed);
            this.VisibleChanged += new System.EventHandler(this.quickFiles_VisibleChanged);
            this.ResumeLayout(false);

        }
    }
}
