/*
 * A modal prompt that returns one line of entered text, plus a name/key pair whose Display text
 * combines the two values.
 */
using System.Windows;
using System.Windows.Input;

namespace getTemplatesList.Wpf.Dialogs
{
    public partial class TextPromptWindow : System.Windows.Window
    {
        /// <summary>
        /// Set only by OK; Cancel and Escape leave it null, so callers can tell a cancel apart from
        /// an empty entry.
        /// </summary>
        public string Result { get; private set; }

        public TextPromptWindow(string message, string caption, string defaultValue = "")
        {
            InitializeComponent();
            Title = string.IsNullOrEmpty(caption) ? "Prompt" : caption;
            PromptMessage.Text = message ?? string.Empty;
            InputTextBox.Text = defaultValue ?? string.Empty;
            // Runs once the window has loaded, so the default value is selected and typing
            // replaces it.
            Loaded += (s, e) =>
            {
                InputTextBox.SelectAll();
                InputTextBox.Focus();
            };
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result = InputTextBox.Text;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Result = null;
            DialogResult = false;
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Setting DialogResult closes the window; this requires that the window was opened
            // with ShowDialog.
            if (e.Key == Key.Escape)
            {
                Result = null;
                DialogResult = false;
            }

            base.OnPreviewKeyDown(e);
        }
    }

    public class WorkbookOption
    {
        public string Name { get; set; }
        public string Key { get; set; }

        public string Display
        {
            // Name "Sales" with Key "S1" shows "Sales (S1)"; an empty key, or one equal to Name
            // under an ordinal case-sensitive comparison, shows Name alone.
            get { return string.IsNullOrEmpty(Key) || Key == Name ? Name : Name + " (" + Key + ")"; }
        }
    }
}
