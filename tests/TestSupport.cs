using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace getTemplatesList.Tests
{
    /// <summary>
    /// Drives the dialogs as a user would: finds controls by name, answers modal dialogs from a
    /// timer, and records what explorer.exe is asked to open.
    /// </summary>
    internal static class TestSupport
    {
        public static readonly string ExplorerLog = Path.Combine(Path.GetTempPath(), "getTemplatesList-explorer.log");

        public static void ClearRegistry(params string[] keys)
        {
            foreach (string key in keys)
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        /// <summary>
        /// Creates the module as the host does, with an explorer.exe first on PATH that writes
        /// the folder it is asked to open to ExplorerLog.
        /// </summary>
        public static AddinModule StartModule()
        {
            string bin = Path.Combine(Path.GetTempPath(), "getTemplatesList-bin");
            Directory.CreateDirectory(bin);
            string script = Path.Combine(bin, "explorer.exe");
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> '" + ExplorerLog + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(bin)) Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            File.Delete(ExplorerLog);

            var module = new AddinModule();
            module.Connect(null);
            return module;
        }

        public static string WaitForExplorer()
        {
            for (int i = 0; i < 100 && !File.Exists(ExplorerLog); i++) Thread.Sleep(50);
            Thread.Sleep(100);
            return File.Exists(ExplorerLog) ? File.ReadAllText(ExplorerLog).Trim() : null;
        }

        public static string SetValue(string keyPath, string name, string data)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(keyPath)) key.SetValue(name, data);
            return name;
        }

        public static object GetValue(string keyPath, string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath)) return key?.GetValue(name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T FindByText<T>(Control parent, string text) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T match && control.Text == text) return match;
                T found = FindByText<T>(control, text);
                if (found != null) return found;
            }
            return null;
        }

        public static Form OpenForm(string title)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == title && !f.IsDisposed);
        }

        /// <summary>Clicks a module ribbon button and returns the window it opened.</summary>
        public static Form ClickRibbon(AddinModule module, string caption)
        {
            module.RibbonButtons.Single(b => b.Caption == caption).Click();
            Application.DoEvents();
            return OpenForm(caption);
        }

        /// <summary>
        /// Runs answer on the first visible form titled title, from the message loop of the modal
        /// dialog that the next action opens.
        /// </summary>
        public static void WhenShown(string title, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        public static void PressKeys(Form form, Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new KeyEventArgs(keys) });
        }

        /// <summary>Clicks the button of a message box whose text is text, such as "Yes".</summary>
        public static void ClickButton(Form form, string text)
        {
            form.Controls.Cast<Control>().OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>The text of a message box, which Mono draws itself and keeps in a field.</summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        public static string[] Column(ListView listView, int column)
        {
            return listView.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }
    }
}
