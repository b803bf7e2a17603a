/*
 * Tests keyboard shortcuts. Each shortcut is a registry value under Shortcuts, named by its target
 * and holding "Type|Name|Keys". The tests capture a combination for a selected favourite folder,
 * refuse a numpad key, and list and delete shortcuts in the management window. They also check
 * that quick files is hidden and the module's shortcuts are disabled while that window is open,
 * and are restored when it closes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using getTemplatesList.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class ShortcutsManagementTests
    {
        private const string ShortcutsPath = @"Software\MCUtil\Shortcuts";
        private const string FoldersPath = @"SOFTWARE\RenmeTix\Folders";

        private static Form OpenFavoriteFoldersWithAlphaSelected()
        {
            // Clearing both keys leaves Alpha as the only folder and no shortcut before each test.
            ClearRegistry(ShortcutsPath, FoldersPath);
            SetValue(FoldersPath, @"\\tmp\fav\Alpha", "Alpha|first");
            Form form = ClickRibbon(StartModule(), "Favourite List - Folders");
            Find<ListView>(form, "foldersListView").Items[0].Selected = true;
            return form;
        }

        [Fact]
        public void CapturedCombinationIsStoredForTheFolderAndListedByQuickFiles()
        {
            Form form = OpenFavoriteFoldersWithAlphaSelected();

            // The capture dialog gets a KeyDown for Ctrl+1 by reflection, as if the user pressed
            // it.
            WhenShown("Assign Shortcut", capture => PressKeys(capture, Keys.Control | Keys.D1));
            Find<Button>(form, "addShortcutButton").PerformClick();

            // Control with D1 is stored as "Ctrl+1", after the type Folder and the name Alpha, and
            // the window stays open.
            Assert.Equal("Folder|Alpha|Ctrl+1", GetValue(ShortcutsPath, @"\\tmp\fav\Alpha"));
            Assert.True(form.Visible);
            form.Close();
            // After the window closes, the module's shortcut list holds only the new combination.
            Assert.Equal(new[] { "Ctrl+1" }, AddinModule.CurrentInstance.KeyboardShortcuts.Select(s => s.ShortcutText));

            var quickFiles = new quickFiles();
            quickFiles.LoadShortcuts();
            quickFiles.DisplayShortcuts();
            // The labels sit two containers deep. The first reads "FOLDER Shortcuts", with the
            // type upper-cased, and each entry reads "name - keys (path)".
            var labels = quickFiles.Controls[0].Controls[0].Controls.Cast<Control>().Select(c => c.Text);
            Assert.Equal(new[] { "FOLDER Shortcuts", @"Alpha - Ctrl+1 (\\tmp\fav\Alpha)" }, labels);
        }

        [Fact]
        public void NumpadKeyIsRefusedAndEscapeCancelsWithoutWriting()
        {
            Form form = OpenFavoriteFoldersWithAlphaSelected();
            bool refused = false;

            WhenShown("Assign Shortcut", capture =>
            {
                // This handler is registered inside the capture handler, so it answers the numpad
                // message raised from the capture dialog and then cancels capture with Escape.
                WhenShown("Numpad Key", message =>
                {
                    refused = true;
                    message.Close();
                    PressKeys(capture, Keys.Escape);
                });
                PressKeys(capture, Keys.Control | Keys.NumPad1);
            });
            var management = new shortcutsManagement(form);
            // Capture returns false when it is cancelled, and nothing is written for the folder.
            Assert.False(management.CaptureShortcutWithNumpadCheck(@"\\tmp\fav\Alpha", "Alpha", "folder", null, false));

            Assert.True(refused);
            Assert.Null(GetValue(ShortcutsPath, @"\\tmp\fav\Alpha"));
            form.Close();
        }

        [Fact]
        public void ManagementListsAndDeletesShortcutsAndShowsQuickFilesAgainOnClose()
        {
            ClearRegistry(ShortcutsPath);
            SetValue(ShortcutsPath, @"\\tmp\r.xlsx", "File|Report|Ctrl+1");
            SetValue(ShortcutsPath, "calc", "App|Calculator|Ctrl+3");
            var module = StartModule();
            Form quickFiles = ClickRibbon(module, "Shortcuts");

            // The manage button is found by its text, and DoEvents lets the management window
            // open.
            FindByText<Button>(quickFiles, "&Manage Shortcuts").PerformClick();
            Application.DoEvents();
            Form management = OpenForm("Manage Shortcuts");
            Assert.False(quickFiles.Visible);
            // While management is open, quick files is hidden and the module's first shortcut is
            // disabled.
            Assert.False(module.KeyboardShortcuts.First().Enabled);

            ListView list = Find<ListView>(management, "shortcutsListView");
            // Each row's subitems are type, name, keys and target; the rows are sorted so the
            // comparison does not depend on list order.
            Assert.Equal(new[] { @"App|Calculator|Ctrl+3|calc", @"File|Report|Ctrl+1|\\tmp\r.xlsx" },
                list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).OrderBy(t => t));
            list.Items.Cast<ListViewItem>().First(i => i.Text == "App").Selected = true;
            Find<Button>(management, "deleteShortcutButton").PerformClick();

            Assert.Null(GetValue(ShortcutsPath, "calc"));
            Assert.Equal(1, list.Items.Count);

            Find<Button>(management, "closeButton").PerformClick();
            // Closing management shows quick files again and re-enables only the shortcut that is
            // left.
            Assert.True(quickFiles.Visible);
            Assert.Equal(new[] { "Ctrl+1" }, module.KeyboardShortcuts.Where(s => s.Enabled).Select(s => s.ShortcutText));
            quickFiles.Close();
        }
    }
}
