/*
 * Drives the add-in module through its start-up and checks the keyboard shortcuts it builds from
 * the registry values, what a folder shortcut does, and the list that the Shortcuts ribbon button
 * shows. Each test clears the registry key first and writes its own values, because all the tests
 * share the current user's registry. A modal message box is handled with WhenShown, which is
 * registered before the call that shows it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using getTemplatesList.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class AddinModuleTests
    {
        /// <summary>
        /// The same key as ShortcutInfo.RegistryPath, written out in full here.
        /// </summary>
        private const string ShortcutsPath = @"Software\MCUtil\Shortcuts";

        [Fact]
        public void StartupRegistersOneShortcutPerStoredValueAndReinitializingReplacesThem()
        {
            ClearRegistry(ShortcutsPath);
            SetValue(ShortcutsPath, @"\\tmp\fav", "Folder|Fav|Ctrl+1");
            SetValue(ShortcutsPath, "notepad", "App|Notes|Ctrl+Shift+N");
            var module = StartModule();

            // Sorted, so the assertion does not depend on the order in which the registry returns
            // values.
            Assert.Equal(new[] { "Ctrl+1", "Ctrl+Shift+N" }, module.KeyboardShortcuts.Select(s => s.ShortcutText).OrderBy(t => t));

            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ShortcutsPath, true)) key.DeleteValue("notepad");
            SetValue(ShortcutsPath, @"\\tmp\other", "Folder|Other|Ctrl+2");
            // Afterwards the deleted value's Ctrl+Shift+N is gone and Ctrl+2 is present, so
            // reinitialising replaces the shortcuts instead of adding to them.
            module.InitializeShortcuts();

            Assert.Equal(new[] { "Ctrl+1", "Ctrl+2" }, module.KeyboardShortcuts.Select(s => s.ShortcutText).OrderBy(t => t));
        }

        [Fact]
        public void FolderShortcutOpensExplorerAndAMissingFolderShowsTheMessageInstead()
        {
            ClearRegistry(ShortcutsPath);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "shortcutFolder")).FullName;
            SetValue(ShortcutsPath, folder, "Folder|Fav|Ctrl+1");
            SetValue(ShortcutsPath, folder + "-missing", "Folder|Gone|Ctrl+2");
            var module = StartModule();

            // Control with D1 is the key data that the stored text "Ctrl+1" names.
            Assert.True(module.ProcessShortcut(Keys.Control | Keys.D1));
            Assert.Equal(folder, WaitForExplorer());

            // Deleting the log means the later null can only come from this second press launching
            // nothing.
            File.Delete(ExplorerLog);
            bool messageShown = false;
            // Registered before the press because the message box is modal and would block the
            // test.
            WhenShown("Folder Not Found", form => { messageShown = true; form.Close(); });
            Assert.True(module.ProcessShortcut(Keys.Control | Keys.D2));
            Assert.True(messageShown);
            Assert.Null(WaitForExplorer());
        }

        [Fact]
        public void ShortcutsRibbonButtonOpensQuickFilesListingTheStoredShortcutsByType()
        {
            ClearRegistry(ShortcutsPath);
            SetValue(ShortcutsPath, @"\\tmp\r.xlsx", "File|Report|Ctrl+1");
            SetValue(ShortcutsPath, @"\\tmp\fav", "Folder|Fav|Ctrl+2");
            SetValue(ShortcutsPath, "calc", "App|Calculator|Ctrl+3");
            // A value without its shortcut key is left out of the list.
            SetValue(ShortcutsPath, @"\\tmp\broken", "File|Broken");
            var module = StartModule();

            Form form = ClickRibbon(module, "Shortcuts");
            Assert.IsType<quickFiles>(form);
            // Sorting by Top reads the labels in the order they are laid out on screen.
            var labels = form.Controls[0].Controls[0].Controls.Cast<Control>().OrderBy(c => c.Top).Select(c => c.Text).ToArray();
            // Each header is followed by its one entry; the groups keep the registry's order.
            var groups = Enumerable.Range(0, labels.Length / 2).Select(i => labels[2 * i] + " / " + labels[2 * i + 1]);
            Assert.Equal(new[]
            {
                "APP Shortcuts / Calculator - Ctrl+3",
                @"FILE Shortcuts / Report - Ctrl+1 (\\tmp\r.xlsx)",
                @"FOLDER Shortcuts / Fav - Ctrl+2 (\\tmp\fav)",
            }, groups.OrderBy(g => g));
            form.Close();
        }
    }
}
