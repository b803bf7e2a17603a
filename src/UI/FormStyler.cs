/*
 * Restyles an existing Windows Forms form and every nested control in one pass, using a fixed
 * palette and two shared static fonts. Apply walks the control tree depth-first, styling each
 * parent before its children, and picks a style by control type. Only buttons consult
 * FormStyleOptions, whose name sets mark a button as primary, secondary or tertiary, with guesses
 * from the button's name covering unlisted buttons. Controls added after Apply returns are left
 * unstyled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace getTemplatesList.UI
{
    /// <summary>
    /// Holds the button names a caller assigns to each role; the sets are public, so names can
    /// still be added after construction, as long as that happens before Apply reads them.
    /// </summary>
    public sealed class FormStyleOptions
    {
        public HashSet<string> PrimaryButtons { get; private set; }
        public HashSet<string> SecondaryButtons { get; private set; }
        public HashSet<string> TertiaryButtons { get; private set; }

        public FormStyleOptions(IEnumerable<string> primary, IEnumerable<string> secondary, IEnumerable<string> tertiary)
        {
            PrimaryButtons = CreateSet(primary);
            SecondaryButtons = CreateSet(secondary);
            TertiaryButtons = CreateSet(tertiary);
        }

        public FormStyleOptions()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Builds a set that compares with OrdinalIgnoreCase, so "btnOK" and "BTNok" match and
        /// duplicates collapse; a null sequence yields an empty set rather than null, so the Is
        /// methods can call Contains without checks.
        /// </summary>
        private static HashSet<string> CreateSet(IEnumerable<string> values)
        {
            return values != null ? new HashSet<string>(values, StringComparer.OrdinalIgnoreCase) : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null or empty name returns false before the set is touched, so unnamed controls match
        /// no role; the other two Is methods follow the same rule.
        /// </summary>
        public bool IsPrimary(string controlName)
        {
            return !string.IsNullOrEmpty(controlName) && PrimaryButtons.Contains(controlName);
        }

        public bool IsSecondary(string controlName)
        {
            return !string.IsNullOrEmpty(controlName) && SecondaryButtons.Contains(controlName);
        }

        public bool IsTertiary(string controlName)
        {
            return !string.IsNullOrEmpty(controlName) && TertiaryButtons.Contains(controlName);
        }
    }

    public static class FormStyler
    {
        private static readonly Color FormBackground = Color.FromArgb(246, 248, 253);
        private static readonly Color PanelBackground = Color.White;
        private static readonly Color PrimaryAccent = Color.FromArgb(41, 120, 200);
        private static readonly Color PrimaryAccentHover = Color.FromArgb(31, 98, 165);
        private static readonly Color SecondaryHighlight = Color.FromArgb(229, 235, 246);
        private static readonly Color SecondaryBorder = Color.FromArgb(198, 205, 220);
        private static readonly Color DangerColor = Color.FromArgb(204, 43, 54);
        private static readonly Font DefaultFont = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        private static readonly Font HeaderFont = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);

        /// <summary>
        /// A null form throws, while null options fall back to empty name sets, so roles then come
        /// from name guesses alone.
        /// </summary>
        public static void Apply(Form form, FormStyleOptions options)
        {
            if (form == null) throw new ArgumentNullException(nameof(form));
            if (options == null) options = new FormStyleOptions();

            form.SuspendLayout();
            form.BackColor = FormBackground;
            form.Font = DefaultFont;
            // Locks the current size in as the minimum, so the form cannot be shrunk below the
            // size it has when Apply runs; call Apply after the final size is set.
            form.MinimumSize = new Size(form.Width, form.Height);
            // StartPosition only takes effect for a form that has not been shown yet, so Apply
            // must run before Show or ShowDialog for this centering to apply.
            form.StartPosition = FormStartPosition.CenterParent;

            EnableDoubleBuffer(form);

            StyleControlCollection(form.Controls, options);

            form.ResumeLayout(true);
        }

        /// <summary>
        /// Recursion depends only on HasChildren, so containers that StyleControl leaves unstyled
        /// are still searched for styled children.
        /// </summary>
        private static void StyleControlCollection(Control.ControlCollection controls, FormStyleOptions options)
        {
            foreach (Control control in controls)
            {
                StyleControl(control, options);
                if (control.HasChildren)
                {
                    StyleControlCollection(control.Controls, options);
                }
            }
        }

        /// <summary>
        /// Only the first matching type test applies, and unlisted types keep their look. The tests
        /// use "is", so subclasses take their base's branch: a LinkLabel is styled as a Label, and
        /// panel subclasses such as TabPage or TableLayoutPanel get the panel background.
        /// </summary>
        private static void StyleControl(Control control, FormStyleOptions options)
        {
            if (control is Button button)
            {
                StyleButton(button, options);
            }
            else if (control is CheckBox checkBox)
            {
                StyleCheckBox(checkBox);
            }
            else if (control is RadioButton radioButton)
            {
                StyleRadioButton(radioButton);
            }
            else if (control is Label label)
            {
                StyleLabel(label);
            }
            else if (control is Panel || control is GroupBox)
            {
                control.BackColor = PanelBackground;
                if (control is GroupBox gb)
                {
                    gb.ForeColor = Color.FromArgb(80, 90, 110);
                    gb.Padding = new Padding(12);
                }
                EnableDoubleBuffer(control);
            }
            else if (control is ListView listView)
            {
                StyleListView(listView);
            }
            else if (control is TextBox textBox)
            {
                StyleTextBox(textBox);
            }
            else if (control is ComboBox comboBox)
            {
                StyleComboBox(comboBox);
            }
        }

        private static void StyleButton(Button button, FormStyleOptions options)
        {
            // Buttons with an image become flat and transparent and return early, so role colors
            // never cover the image and any role listed for their name is ignored.
            if (button.BackgroundImage != null)
            {
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
                button.BackColor = Color.Transparent;
                button.ForeColor = Color.FromArgb(70, 80, 100);
                button.Padding = new Padding(4);
                button.Cursor = Cursors.Hand;
                return;
            }

            // Roles are decided independently and can overlap; the color branches below give
            // primary precedence over tertiary, then secondary. For example, "btnClearSelection"
            // contains both "select" and "clear" and ends up primary, and a button listed as
            // secondary but named "btnSave" is still primary because the guess matches.
            bool isPrimary = options.IsPrimary(button.Name) || GuessPrimary(button);
            bool isTertiary = options.IsTertiary(button.Name) || GuessTertiary(button);
            bool isSecondary = options.IsSecondary(button.Name) || (!isPrimary && !isTertiary);

            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            // Tertiary buttons share the secondary hover and press color; only primary buttons use
            // PrimaryAccentHover.
            button.FlatAppearance.MouseOverBackColor = isPrimary ? PrimaryAccentHover : SecondaryHighlight;
            button.FlatAppearance.MouseDownBackColor = isPrimary ? PrimaryAccentHover : SecondaryHighlight;
            button.Padding = new Padding(12, 6, 12, 6);
            button.Cursor = Cursors.Hand;

            if (isPrimary)
            {
                button.BackColor = PrimaryAccent;
                button.ForeColor = Color.White;
            }
            else if (isTertiary)
            {
                button.BackColor = DangerColor;
                button.ForeColor = Color.White;
            }
            else if (isSecondary)
            {
                button.BackColor = Color.White;
                button.ForeColor = PrimaryAccent;
                // Secondary is the only role with a 1-pixel border; the other roles keep the
                // border size of 0 set above.
                button.FlatAppearance.BorderSize = 1;
                button.FlatAppearance.BorderColor = SecondaryBorder;
            }
        }

        private static void StyleCheckBox(CheckBox checkBox)
        {
            checkBox.FlatStyle = FlatStyle.Standard;
            checkBox.ForeColor = Color.FromArgb(55, 65, 85);
            checkBox.BackColor = Color.Transparent;
        }

        private static void StyleRadioButton(RadioButton radioButton)
        {
            radioButton.FlatStyle = FlatStyle.Standard;
            radioButton.ForeColor = Color.FromArgb(55, 65, 85);
            radioButton.BackColor = Color.Transparent;
        }

        private static void StyleLabel(Label label)
        {
            // Bold labels count as headers, and every other label is reset to the shared 10-point
            // font, which replaces any size or style set in the designer.
            if (label.Font != null && label.Font.Bold)
            {
                label.Font = HeaderFont;
            }
            else
            {
                label.Font = DefaultFont;
            }

            label.ForeColor = Color.FromArgb(45, 55, 75);
            label.BackColor = Color.Transparent;
        }

        private static void StyleListView(ListView listView)
        {
            listView.BackColor = PanelBackground;
            listView.ForeColor = Color.FromArgb(40, 50, 70);
            listView.BorderStyle = BorderStyle.None;
            listView.FullRowSelect = true;
            // Keeps the selected row highlighted after focus moves elsewhere, for example to a
            // button that acts on that row.
            listView.HideSelection = false;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.GridLines = true;
            EnableDoubleBuffer(listView);
        }

        private static void StyleTextBox(TextBox textBox)
        {
            textBox.BorderStyle = BorderStyle.FixedSingle;
            textBox.BackColor = Color.White;
            textBox.ForeColor = Color.FromArgb(40, 50, 70);
        }

        private static void StyleComboBox(ComboBox comboBox)
        {
            comboBox.FlatStyle = FlatStyle.Flat;
            comboBox.BackColor = Color.White;
            comboBox.ForeColor = Color.FromArgb(40, 50, 70);
        }

        /// <summary>
        /// Matches by substring on the lowercased name: "btnSaveAll" becomes "btnsaveall" and
        /// contains "save", so any name that merely contains one of these words counts as primary.
        /// Tertiary guessing below uses the same test.
        /// </summary>
        private static bool GuessPrimary(Button button)
        {
            if (button == null || string.IsNullOrEmpty(button.Name)) return false;
            var name = button.Name.ToLowerInvariant();
            return name.Contains("confirm") || name.Contains("create") || name.Contains("apply") || name.Contains("select") || name.Contains("ok") || name.Contains("save") || name.Contains("run");
        }

        private static bool GuessTertiary(Button button)
        {
            if (button == null || string.IsNullOrEmpty(button.Name)) return false;
            var name = button.Name.ToLowerInvariant();
            return name.Contains("delete") || name.Contains("remove") || name.Contains("clear");
        }

        /// <summary>
        /// DoubleBuffered is a protected Control property, so it is set through reflection with
        /// NonPublic binding; any failure is swallowed so that styling of the rest of the tree
        /// continues.
        /// </summary>
        private static void EnableDoubleBuffer(Control control)
        {
            try
            {
                var prop = control.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
                if (prop != null)
                {
                    prop.SetValue(control, true, null);
                }
            }
            catch
            {
                // ignore reflection failures
            }
        }
    }
}
