/*
 * Stores and edits named page-setup layouts as string values in the current user's registry.
 * RegistryHelper reads, writes and checks for string values under an HKEY_CURRENT_USER subkey.
 * layoutSelectionWindow is a dialog: given a layout name, it splits the stored pipe-delimited
 * value into 15 fields and loads orientation, six margins, column scaling, print titles and six
 * header/footer texts into its controls. Save rebuilds the string in the same field order and
 * writes it back, asking for a new unique name when the window was opened without one. The Margins
 * and HeaderFooterTexts arrays fix that field order for both loading and saving.
 */
using getTemplatesList.UI;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Security.Claims;
using System.Windows.Forms;

namespace getTemplatesList.Forms
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Opens the subkey read-only; a missing subkey and a missing value both yield
        /// defaultValue, and any stored value is turned into text with ToString.
        /// </summary>
        public static string ReadRegistryValue(string path, string keyName, string defaultValue = null)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key != null)
                {
                    return key.GetValue(keyName, defaultValue)?.ToString();
                }
                return defaultValue;
            }
        }

        /// <summary>
        /// CreateSubKey opens the subkey for writing, creating it and any missing parents first, so
        /// the first save works on a fresh profile; the value is stored as a string, replacing any
        /// earlier value of that name.
        /// </summary>
        public static void WriteRegistryValue(string path, string keyName, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                if (key != null)
                {
                    key.SetValue(keyName, value, RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Checks for a value named keyName under path, not for a subkey; a missing subkey gives
        /// false.
        /// </summary>
        public static bool KeyExists(string path, string keyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                return key?.GetValue(keyName) != null;
            }
        }
    }

    public class layoutSelectionWindow : Form
    {
        /// <summary>
        /// Each layout is one string value under this current-user key, and the value name is the
        /// layout name.
        /// </summary>
        private const string RegistryPath = @"SOFTWARE\MCUtil\pageSetups";
        private GroupBox groupBox1;
        private RadioButton landscapeRadioButton;
        private RadioButton portraitRadioButton;
        private GroupBox groupBox2;
        private NumericUpDown topMarginNumeric;
        private Label footerMarginLabel;
        private Label headerMarginLabel;
        private Label rightMarginLabel;
        private Label bottomMarginLabel;
        private Label leftMarginLabel;
        private Label topMarginLabel;
        private NumericUpDown footerMarginNumeric;
        private NumericUpDown headerMarginNumeric;
        private NumericUpDown rightMarginNumeric;
        private NumericUpDown bottomMarginNumeric;
        private NumericUpDown leftMarginNumeric;
        private GroupBox groupBox3;
        private NumericUpDown columnScalingNumeric;
        private RadioButton customScalingRadioButton;
        private RadioButton fitToPageRadioButton;
        private GroupBox groupBox4;
        private RadioButton printTitleRadioButtonNo;
        private RadioButton printTitleRadioButtonYes;
        private GroupBox groupBox5;
        private CheckBox headerLeftCheckBox;
        private Button headerRightButton;
        private CheckBox headerRightCheckBox;
        private Button headerCenterButton;
        private CheckBox headerCenterCheckBox;
        private Button headerLeftButton;
        private GroupBox groupBox7;
        private Button footerRightButton;
        private CheckBox footerRightCheckBox;
        private Button footerCenterButton;
        private CheckBox footerCenterCheckBox;
        private Button footerLeftButton;
        private CheckBox footerLeftCheckBox;
        private Button saveButton;
        private Button cancelButton;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null for a new layout, whose name is asked for on Save.
        /// </summary>
        private readonly string layoutName;

        public layoutSelectionWindow()
        {
            InitializeComponent();
            FormStyler.Apply(
                this,
                new FormStyleOptions(
                    new[] { "saveButton" },
                    new[] { "cancelButton" },
                    new string[0]));
        }

        /// <summary>
        /// Opens the stored layout named layoutName; Save writes it back under the same name.
        /// </summary>
        public layoutSelectionWindow(string layoutName)
            : this()
        {
            // The name is kept even when loading below stops early, so Save still writes under it
            // without prompting.
            this.layoutName = layoutName;
            // A missing value reads as empty, which splits into a single empty part and so fails
            // the length check.
            string[] parts = RegistryHelper.ReadRegistryValue(RegistryPath, layoutName, string.Empty).Split('|');
            // Fewer than 15 fields leaves every control at its designer default; fields past index
            // 14 are ignored.
            if (parts.Length < 15) return;

            landscapeRadioButton.Checked = parts[0] == "Landscape";
            portraitRadioButton.Checked = !landscapeRadioButton.Checked;
            // Fields 1 to 6 follow the Margins order; decimal.Parse throws on text that is not a
            // number, and NumericUpDown throws on a value outside its range.
            NumericUpDown[] margins = Margins;
            for (int i = 0; i < margins.Length; i++)
            {
                margins[i].Value = decimal.Parse(parts[1 + i], CultureInfo.InvariantCulture);
            }
            // Any text other than FitToPage is read as a custom percentage, e.g. "150" ticks
            // Custom, enables the numeric through its CheckedChanged handler and sets it to 150.
            customScalingRadioButton.Checked = parts[7] != "FitToPage";
            fitToPageRadioButton.Checked = !customScalingRadioButton.Checked;
            if (customScalingRadioButton.Checked)
            {
                columnScalingNumeric.Value = decimal.Parse(parts[7], CultureInfo.InvariantCulture);
            }
            // Only the exact text True selects Yes, matching what bool.ToString writes on save.
            printTitleRadioButtonYes.Checked = parts[8] == bool.TrueString;
            printTitleRadioButtonNo.Checked = !printTitleRadioButtonYes.Checked;
            (CheckBox Box, Button Button)[] texts = HeaderFooterTexts;
            for (int i = 0; i < texts.Length; i++)
            {
                // A non-empty text ticks its box, whose handler enables the paired Set Value
                // button; the text goes into the button's Tag either way.
                texts[i].Box.Checked = parts[9 + i].Length > 0;
                texts[i].Button.Tag = parts[9 + i];
            }
        }

        /// <summary>
        /// This order is the storage order of fields 1 to 6 for both loading and saving; reordering
        /// it shifts the margins of every stored layout.
        /// </summary>
        private NumericUpDown[] Margins => new[] { topMarginNumeric, leftMarginNumeric, bottomMarginNumeric, rightMarginNumeric, headerMarginNumeric, footerMarginNumeric };

        /// <summary>
        /// Each Set Value button keeps its text in its Tag.
        /// </summary>
        private (CheckBox Box, Button Button)[] HeaderFooterTexts => new[]
        {
            (headerLeftCheckBox, headerLeftButton), (headerCenterCheckBox, headerCenterButton), (headerRightCheckBox, headerRightButton),
            (footerLeftCheckBox, footerLeftButton), (footerCenterCheckBox, footerCenterButton), (footerRightCheckBox, footerRightButton)
        };

        /// <summary>
        /// The value is "orientation|top|left|bottom|right|header|footer|scaling|print titles|" then
        /// the six header and footer texts; scaling is FitToPage or the custom percentage, and a text
        /// is kept only while its box is ticked.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            string name = layoutName;
            // Only a new layout asks for a name; an opened layout overwrites its own value.
            if (name == null)
            {
                name = Prompt.ShowDialog("Enter a name for the layout:", "Save Layout")?.Trim();
                // An empty or whitespace-only name, or no answer, aborts without writing and keeps
                // the window open.
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                // An existing value with that name blocks the save, so a new layout never
                // overwrites another one.
                if (RegistryHelper.KeyExists(RegistryPath, name))
                {
                    MessageBox.Show("A layout with this name already exists.",
                        "Duplicate Name",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
            }

            // Example: landscape, all margins 0.5, custom 150, no titles and only Header - Center
            // ticked with "Title" gives "Landscape|0.5|0.5|0.5|0.5|0.5|0.5|150|False||Title||||".
            var values = new System.Collections.Generic.List<string> { landscapeRadioButton.Checked ? "Landscape" : "Portrait" };
            foreach (NumericUpDown margin in Margins)
            {
                values.Add(margin.Value.ToString(CultureInfo.InvariantCulture));
            }
            values.Add(customScalingRadioButton.Checked ? columnScalingNumeric.Value.ToString(CultureInfo.InvariantCulture) : "FitToPage");
            values.Add(printTitleRadioButtonYes.Checked.ToString());
            foreach (var text in HeaderFooterTexts)
            {
                // ?? binds tighter than ?:, so a ticked box whose Tag was never set writes an
                // empty field; an unticked box writes an empty field even though its Tag still
                // holds the text.
                values.Add(text.Box.Checked ? (string)text.Button.Tag ?? string.Empty : string.Empty);
            }

            RegistryHelper.WriteRegistryValue(RegistryPath, name, string.Join("|", values));
            // Callers can test for DialogResult.OK to learn that a layout was written; Cancel and
            // Escape close without writing.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Shared Click handler of all six Set Value buttons: it finds the paired check box by
        /// reference, uses its caption in the prompt, and prefills the prompt with the current
        /// text.
        /// </summary>
        private void setValueButton_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            CheckBox box = Array.Find(HeaderFooterTexts, text => text.Button == button).Box;
            string value = Prompt.ShowDialog($"Enter the text for {box.Text}:", "Set Value", (string)button.Tag ?? string.Empty);
            // Only a non-null answer replaces the stored text, so an empty answer can still clear
            // it.
            if (value != null)
            {
                button.Tag = value;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Escape as handled, so it does not reach the focused control.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Both scaling handlers read customScalingRadioButton, so whichever radio fires, the
        /// numeric ends up enabled only in custom mode.
        /// </summary>
        private void customScalingRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            columnScalingNumeric.Enabled = customScalingRadioButton.Checked;
        }

        private void fitToPageRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            columnScalingNumeric.Enabled = customScalingRadioButton.Checked;
        }

        /// <summary>
        /// Only the button follows the box; the text in the Tag survives unticking, but Save leaves
        /// it out while the box is unticked.
        /// </summary>
        private void headerLeftCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            headerLeftButton.Enabled = headerLeftCheckBox.Checked;
        }

        private void headerCenterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            headerCenterButton.Enabled = headerCenterCheckBox.Checked;
        }

        private void headerRightCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            headerRightButton.Enabled = headerRightCheckBox.Checked;
        }

        private void footerLeftCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            footerLeftButton.Enabled = footerLeftCheckBox.Checked;
        }

        private void footerCenterCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            footerCenterButton.Enabled = footerCenterCheckBox.Checked;
        }

        private void footerRightCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            footerRightButton.Enabled = footerRightCheckBox.Checked;
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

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
        /// Designer defaults: Portrait, Fit To Page with the percentage disabled at 100 within 10
        /// to 400, print titles Yes, margins with one decimal place and a 0.5 step, and all six Set
        /// Value buttons disabled to match their unticked boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.portraitRadioButton = new System.Windows.Forms.RadioButton();
            this.landscapeRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.topMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.topMarginLabel = new System.Windows.Forms.Label();
            this.leftMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.leftMarginLabel = new System.Windows.Forms.Label();
            this.bottomMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.bottomMarginLabel = new System.Windows.Forms.Label();
            this.rightMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.rightMarginLabel = new System.Windows.Forms.Label();
            this.headerMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.headerMarginLabel = new System.Windows.Forms.Label();
            this.footerMarginNumeric = new System.Windows.Forms.NumericUpDown();
            this.footerMarginLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fitToPageRadioButton = new System.Windows.Forms.RadioButton();
            this.customScalingRadioButton = new System.Windows.Forms.RadioButton();
            this.columnScalingNumeric = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.printTitleRadioButtonNo = new System.Windows.Forms.RadioButton();
            this.printTitleRadioButtonYes = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.headerLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.headerLeftButton = new System.Windows.Forms.Button();
            this.headerCenterCheckBox = new System.Windows.Forms.CheckBox();
            this.headerCenterButton = new System.Windows.Forms.Button();
            this.headerRightCheckBox = new System.Windows.Forms.CheckBox();
            this.headerRightButton = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.footerRightButton = new System.Windows.Forms.Button();
            this.footerRightCheckBox = new System.Windows.Forms.CheckBox();
            this.footerCenterButton = new System.Windows.Forms.Button();
            this.footerCenterCheckBox = new System.Windows.Forms.CheckBox();
            this.footerLeftButton = new System.Windows.Forms.Button();
            this.footerLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topMarginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftMarginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomMarginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightMarginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerMarginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerMarginNumeric)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnScalingNumeric)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.landscapeRadioButton);
            this.groupBox1.Controls.Add(this.portraitRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(29, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 39);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Page Orientation:";
            // 
            // portraitRadioButton
            // 
            this.portraitRadioButton.AutoSize = true;
            this.portraitRadioButton.Checked = true;
            this.portraitRadioButton.Location = new System.Drawing.Point(6, 16);
            this.portraitRadioButton.Name = "portraitRadioButton";
            this.portraitRadioButton.Size = new System.Drawing.Size(58, 17);
            this.portraitRadioButton.TabIndex = 0;
            this.portraitRadioButton.TabStop = true;
            this.portraitRadioButton.Text = "Portrait";
            this.portraitRadioButton.UseVisualStyleBackColor = true;
            // 
            // landscapeRadioButton
            // 
            this.landscapeRadioButton.AutoSize = true;
            this.landscapeRadioButton.Location = new System.Drawing.Point(70, 16);
            this.landscapeRadioButton.Name = "landscapeRadioButton";
            this.landscapeRadioButton.Size = new System.Drawing.Size(78, 17);
            this.landscapeRadioButton.TabIndex = 1;
            this.landscapeRadioButton.Text = "Landscape";
            this.landscapeRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.footerMarginLabel);
            this.groupBox2.Controls.Add(this.headerMarginLabel);
            this.groupBox2.Controls.Add(this.rightMarginLabel);
            this.groupBox2.Controls.Add(this.bottomMarginLabel);
            this.groupBox2.Controls.Add(this.leftMarginLabel);
            this.groupBox2.Controls.Add(this.topMarginLabel);
            this.groupBox2.Controls.Add(this.footerMarginNumeric);
            this.groupBox2.Controls.Add(this.headerMarginNumeric);
            this.groupBox2.Controls.Add(this.rightMarginNumeric);
            this.groupBox2.Controls.Add(this.bottomMarginNumeric);
            this.groupBox2.Controls.Add(this.leftMarginNumeric);
            this.groupBox2.Controls.Add(this.topMarginNumeric);
            this.groupBox2.Location = new System.Drawing.Point(29, 75);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(406, 75);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Margins:";
            // 
            // topMarginNumeric
            // 
            this.topMarginNumeric.DecimalPlaces = 1;
            this.topMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.topMarginNumeric.Location = new System.Drawing.Point(6, 19);
            this.topMarginNumeric.Name = "topMarginNumeric";
            this.topMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.topMarginNumeric.TabIndex = 0;
            this.topMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // topMarginLabel
            // 
            this.topMarginLabel.Location = new System.Drawing.Point(6, 42);
            this.topMarginLabel.Name = "topMarginLabel";
            this.topMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.topMarginLabel.TabIndex = 1;
            this.topMarginLabel.Text = "Top";
            this.topMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // leftMarginNumeric
            // 
            this.leftMarginNumeric.DecimalPlaces = 1;
            this.leftMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.leftMarginNumeric.Location = new System.Drawing.Point(65, 19);
            this.leftMarginNumeric.Name = "leftMarginNumeric";
            this.leftMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.leftMarginNumeric.TabIndex = 0;
            this.leftMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leftMarginLabel
            // 
            this.leftMarginLabel.Location = new System.Drawing.Point(65, 42);
            this.leftMarginLabel.Name = "leftMarginLabel";
            this.leftMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.leftMarginLabel.TabIndex = 1;
            this.leftMarginLabel.Text = "Left";
            this.leftMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bottomMarginNumeric
            // 
            this.bottomMarginNumeric.DecimalPlaces = 1;
            this.bottomMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.bottomMarginNumeric.Location = new System.Drawing.Point(124, 19);
            this.bottomMarginNumeric.Name = "bottomMarginNumeric";
            this.bottomMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.bottomMarginNumeric.TabIndex = 0;
            this.bottomMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bottomMarginLabel
            // 
            this.bottomMarginLabel.Location = new System.Drawing.Point(124, 42);
            this.bottomMarginLabel.Name = "bottomMarginLabel";
            this.bottomMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.bottomMarginLabel.TabIndex = 1;
            this.bottomMarginLabel.Text = "Bottom";
            this.bottomMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rightMarginNumeric
            // 
            this.rightMarginNumeric.DecimalPlaces = 1;
            this.rightMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.rightMarginNumeric.Location = new System.Drawing.Point(183, 19);
            this.rightMarginNumeric.Name = "rightMarginNumeric";
            this.rightMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.rightMarginNumeric.TabIndex = 0;
            this.rightMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rightMarginLabel
            // 
            this.rightMarginLabel.Location = new System.Drawing.Point(183, 42);
            this.rightMarginLabel.Name = "rightMarginLabel";
            this.rightMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.rightMarginLabel.TabIndex = 1;
            this.rightMarginLabel.Text = "Right";
            this.rightMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // headerMarginNumeric
            // 
            this.headerMarginNumeric.DecimalPlaces = 1;
            this.headerMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.headerMarginNumeric.Location = new System.Drawing.Point(242, 19);
            this.headerMarginNumeric.Name = "headerMarginNumeric";
            this.headerMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.headerMarginNumeric.TabIndex = 0;
            this.headerMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // headerMarginLabel
            // 
            this.headerMarginLabel.Location = new System.Drawing.Point(242, 42);
            this.headerMarginLabel.Name = "headerMarginLabel";
            this.headerMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.headerMarginLabel.TabIndex = 1;
            this.headerMarginLabel.Text = "Header";
            this.headerMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // footerMarginNumeric
            // 
            this.footerMarginNumeric.DecimalPlaces = 1;
            this.footerMarginNumeric.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.footerMarginNumeric.Location = new System.Drawing.Point(301, 19);
            this.footerMarginNumeric.Name = "footerMarginNumeric";
            this.footerMarginNumeric.Size = new System.Drawing.Size(53, 20);
            this.footerMarginNumeric.TabIndex = 0;
            this.footerMarginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // footerMarginLabel
            // 
            this.footerMarginLabel.Location = new System.Drawing.Point(301, 42);
            this.footerMarginLabel.Name = "footerMarginLabel";
            this.footerMarginLabel.Size = new System.Drawing.Size(53, 20);
            this.footerMarginLabel.TabIndex = 1;
            this.footerMarginLabel.Text = "Footer";
            this.footerMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.columnScalingNumeric);
            this.groupBox3.Controls.Add(this.customScalingRadioButton);
            this.groupBox3.Controls.Add(this.fitToPageRadioButton);
            this.groupBox3.Location = new System.Drawing.Point(29, 156);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(263, 78);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Column Scaling:";
            // 
            // fitToPageRadioButton
            // 
            this.fitToPageRadioButton.AutoSize = true;
            this.fitToPageRadioButton.Checked = true;
            this.fitToPageRadioButton.Location = new System.Drawing.Point(17, 25);
            this.fitToPageRadioButton.Name = "fitToPageRadioButton";
            this.fitToPageRadioButton.Size = new System.Drawing.Size(80, 17);
            this.fitToPageRadioButton.TabIndex = 0;
            this.fitToPageRadioButton.TabStop = true;
            this.fitToPageRadioButton.Text = "Fit To Page";
            this.fitToPageRadioButton.UseVisualStyleBackColor = true;
            this.fitToPageRadioButton.CheckedChanged += new System.EventHandler(this.fitToPageRadioButton_CheckedChanged);
            // 
            // customScalingRadioButton
            // 
            this.customScalingRadioButton.AutoSize = true;
            this.customScalingRadioButton.Location = new System.Drawing.Point(17, 48);
            this.customScalingRadioButton.Name = "customScalingRadioButton";
            this.customScalingRadioButton.Size = new System.Drawing.Size(77, 17);
            this.customScalingRadioButton.TabIndex = 0;
            this.customScalingRadioButton.Text = "Custom (%)";
            this.customScalingRadioButton.UseVisualStyleBackColor = true;
            this.customScalingRadioButton.CheckedChanged += new System.EventHandler(this.customScalingRadioButton_CheckedChanged);
            // 
            // columnScalingNumeric
            // 
            this.columnScalingNumeric.Enabled = false;
            this.columnScalingNumeric.Location = new System.Drawing.Point(108, 45);
            this.columnScalingNumeric.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.columnScalingNumeric.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.columnScalingNumeric.Name = "columnScalingNumeric";
            this.columnScalingNumeric.Size = new System.Drawing.Size(61, 20);
            this.columnScalingNumeric.TabIndex = 1;
            this.columnScalingNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnScalingNumeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.printTitleRadioButtonNo);
            this.groupBox4.Controls.Add(this.printTitleRadioButtonYes);
            this.groupBox4.Location = new System.Drawing.Point(317, 30);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(118, 39);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Print Titles:";
            // 
            // printTitleRadioButtonNo
            // 
            this.printTitleRadioButtonNo.AutoSize = true;
            this.printTitleRadioButtonNo.Location = new System.Drawing.Point(58, 16);
            this.printTitleRadioButtonNo.Name = "printTitleRadioButtonNo";
            this.printTitleRadioButtonNo.Size = new System.Drawing.Size(39, 17);
            this.printTitleRadioButtonNo.TabIndex = 1;
            this.printTitleRadioButtonNo.Text = "No";
            this.printTitleRadioButtonNo.UseVisualStyleBackColor = true;
            // 
            // printTitleRadioButtonYes
            // 
            this.printTitleRadioButtonYes.AutoSize = true;
            this.printTitleRadioButtonYes.Checked = true;
            this.printTitleRadioButtonYes.Location = new System.Drawing.Point(6, 16);
            this.printTitleRadioButtonYes.Name = "printTitleRadioButtonYes";
            this.printTitleRadioButtonYes.Size = new System.Drawing.Size(43, 17);
            this.printTitleRadioButtonYes.TabIndex = 0;
            this.printTitleRadioButtonYes.TabStop = true;
            this.printTitleRadioButtonYes.Text = "Yes";
            this.printTitleRadioButtonYes.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.headerRightButton);
            this.groupBox5.Controls.Add(this.headerRightCheckBox);
            this.groupBox5.Controls.Add(this.headerCenterButton);
            this.groupBox5.Controls.Add(this.headerCenterCheckBox);
            this.groupBox5.Controls.Add(this.headerLeftButton);
            this.groupBox5.Controls.Add(this.headerLeftCheckBox);
            this.groupBox5.Location = new System.Drawing.Point(29, 240);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(406, 157);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Custom Headers:";
            // 
            // headerLeftCheckBox
            // 
            this.headerLeftCheckBox.Location = new System.Drawing.Point(19, 32);
            this.headerLeftCheckBox.Name = "headerLeftCheckBox";
            this.headerLeftCheckBox.Size = new System.Drawing.Size(104, 25);
            this.headerLeftCheckBox.TabIndex = 0;
            this.headerLeftCheckBox.Text = "Header - Left";
            this.headerLeftCheckBox.UseVisualStyleBackColor = true;
            this.headerLeftCheckBox.CheckedChanged += new System.EventHandler(this.headerLeftCheckBox_CheckedChanged);
            // 
            // headerLeftButton
            // 
            this.headerLeftButton.Enabled = false;
            this.headerLeftButton.Location = new System.Drawing.Point(129, 32);
            this.headerLeftButton.Name = "headerLeftButton";
            this.headerLeftButton.Size = new System.Drawing.Size(194, 25);
            this.headerLeftButton.TabIndex = 1;
            this.headerLeftButton.Text = "Set Value";
            this.headerLeftButton.UseVisualStyleBackColor = true;
            this.headerLeftButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // headerCenterCheckBox
            // 
            this.headerCenterCheckBox.Location = new System.Drawing.Point(19, 63);
            this.headerCenterCheckBox.Name = "headerCenterCheckBox";
            this.headerCenterCheckBox.Size = new System.Drawing.Size(104, 25);
            this.headerCenterCheckBox.TabIndex = 0;
            this.headerCenterCheckBox.Text = "Header - Center";
            this.headerCenterCheckBox.UseVisualStyleBackColor = true;
            this.headerCenterCheckBox.CheckedChanged += new System.EventHandler(this.headerCenterCheckBox_CheckedChanged);
            // 
            // headerCenterButton
            // 
            this.headerCenterButton.Enabled = false;
            this.headerCenterButton.Location = new System.Drawing.Point(129, 63);
            this.headerCenterButton.Name = "headerCenterButton";
            this.headerCenterButton.Size = new System.Drawing.Size(194, 25);
            this.headerCenterButton.TabIndex = 1;
            this.headerCenterButton.Text = "Set Value";
            this.headerCenterButton.UseVisualStyleBackColor = true;
            this.headerCenterButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // headerRightCheckBox
            // 
            this.headerRightCheckBox.Location = new System.Drawing.Point(19, 94);
            this.headerRightCheckBox.Name = "headerRightCheckBox";
            this.headerRightCheckBox.Size = new System.Drawing.Size(104, 25);
            this.headerRightCheckBox.TabIndex = 0;
            this.headerRightCheckBox.Text = "Header - Right";
            this.headerRightCheckBox.UseVisualStyleBackColor = true;
            this.headerRightCheckBox.CheckedChanged += new System.EventHandler(this.headerRightCheckBox_CheckedChanged);
            // 
            // headerRightButton
            // 
            this.headerRightButton.Enabled = false;
            this.headerRightButton.Location = new System.Drawing.Point(129, 94);
            this.headerRightButton.Name = "headerRightButton";
            this.headerRightButton.Size = new System.Drawing.Size(194, 25);
            this.headerRightButton.TabIndex = 1;
            this.headerRightButton.Text = "Set Value";
            this.headerRightButton.UseVisualStyleBackColor = true;
            this.headerRightButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.footerRightButton);
            this.groupBox7.Controls.Add(this.footerRightCheckBox);
            this.groupBox7.Controls.Add(this.footerCenterButton);
            this.groupBox7.Controls.Add(this.footerCenterCheckBox);
            this.groupBox7.Controls.Add(this.footerLeftButton);
            this.groupBox7.Controls.Add(this.footerLeftCheckBox);
            this.groupBox7.Location = new System.Drawing.Point(29, 403);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(406, 157);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Custom Footers:";
            // 
            // footerRightButton
            // 
            this.footerRightButton.Enabled = false;
            this.footerRightButton.Location = new System.Drawing.Point(129, 94);
            this.footerRightButton.Name = "footerRightButton";
            this.footerRightButton.Size = new System.Drawing.Size(194, 25);
            this.footerRightButton.TabIndex = 1;
            this.footerRightButton.Text = "Set Value";
            this.footerRightButton.UseVisualStyleBackColor = true;
            this.footerRightButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // footerRightCheckBox
            // 
            this.footerRightCheckBox.Location = new System.Drawing.Point(19, 94);
            this.footerRightCheckBox.Name = "footerRightCheckBox";
            this.footerRightCheckBox.Size = new System.Drawing.Size(104, 25);
            this.footerRightCheckBox.TabIndex = 0;
            this.footerRightCheckBox.Text = "Footer - Right";
            this.footerRightCheckBox.UseVisualStyleBackColor = true;
            this.footerRightCheckBox.CheckedChanged += new System.EventHandler(this.footerRightCheckBox_CheckedChanged);
            // 
            // footerCenterButton
            // 
            this.footerCenterButton.Enabled = false;
            this.footerCenterButton.Location = new System.Drawing.Point(129, 63);
            this.footerCenterButton.Name = "footerCenterButton";
            this.footerCenterButton.Size = new System.Drawing.Size(194, 25);
            this.footerCenterButton.TabIndex = 1;
            this.footerCenterButton.Text = "Set Value";
            this.footerCenterButton.UseVisualStyleBackColor = true;
            this.footerCenterButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // footerCenterCheckBox
            // 
            this.footerCenterCheckBox.Location = new System.Drawing.Point(19, 63);
            this.footerCenterCheckBox.Name = "footerCenterCheckBox";
            this.footerCenterCheckBox.Size = new System.Drawing.Size(104, 25);
            this.footerCenterCheckBox.TabIndex = 0;
            this.footerCenterCheckBox.Text = "Footer - Center";
            this.footerCenterCheckBox.UseVisualStyleBackColor = true;
            this.footerCenterCheckBox.CheckedChanged += new System.EventHandler(this.footerCenterCheckBox_CheckedChanged);
            // 
            // footerLeftButton
            // 
            this.footerLeftButton.Enabled = false;
            this.footerLeftButton.Location = new System.Drawing.Point(129, 32);
            this.footerLeftButton.Name = "footerLeftButton";
            this.footerLeftButton.Size = new System.Drawing.Size(194, 25);
            this.footerLeftButton.TabIndex = 1;
            this.footerLeftButton.Text = "Set Value";
            this.footerLeftButton.UseVisualStyleBackColor = true;
            this.footerLeftButton.Click += new System.EventHandler(this.setValueButton_Click);
            // 
            // footerLeftCheckBox
            // 
            this.footerLeftCheckBox.Location = new System.Drawing.Point(19, 32);
            this.footerLeftCheckBox.Name = "footerLeftCheckBox";
            this.footerLeftCheckBox.Size = new System.Drawing.Size(104, 25);
            this.footerLeftCheckBox.TabIndex = 0;
            this.footerLeftCheckBox.Text = "Footer - Left";
            this.footerLeftCheckBox.UseVisualStyleBackColor = true;
            this.footerLeftCheckBox.CheckedChanged += new System.EventHandler(this.footerLeftCheckBox_CheckedChanged);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(29, 578);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(360, 578);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // layoutSelectionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 617);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "layoutSelectionWindow";
            this.Text = "Laoyt Configuration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.topMarginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftMarginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomMarginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightMarginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerMarginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerMarginNumeric)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnScalingNumeric)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
