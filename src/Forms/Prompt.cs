using System;
using getTemplatesList.Wpf;
using getTemplatesList.Wpf.Dialogs;

namespace getTemplatesList.Forms
{
    /// <summary>
    /// Asks the user for a line of text in a TextPromptWindow.
    /// </summary>
    public static class Prompt
    {
        /// <summary>Returns the text entered, or null when the prompt is cancelled.</summary>
        public static string ShowDialog(string text, string caption, string defaultValue = "")
        {
            var window = new TextPromptWindow(text, caption, defaultValue);
            WpfAppHost.ShowDialog(window, IntPtr.Zero);
            return window.Result;
        }
    }
}
