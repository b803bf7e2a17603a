/*
 * Tests the file finder window. Files are created under /tmp, and their folders are registered as
 * favourites in the registry. A favourite is loaded through the window's list, then the tests
 * check which file names the documents list shows under the name filter and the Excel, Word and
 * PDF boxes. The second test walks the folder tree down to a directory and adds it, and then one
 * of its files, as favourites. It checks that both registry keys appear and that only the expected
 * errors are reported. Helpers pick favourites by their Tag path and poll the progress label until
 * loading reads Finished.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class FileFinderTests
    {
        private const string FoldersPath = @"SOFTWARE\RenmeTix\Folders";
        private const string FavoritesPath = @"SOFTWARE\RenmeTix\Favorites";

        private static void CreateFiles(string folder, params string[] names)
        {
            Directory.CreateDirectory(folder);
            foreach (string name in names)
            {
                // A name may hold a subfolder, such as "sub/d.xls", so that directory is created
                // before the empty file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
                File.WriteAllText(Path.Combine(folder, name), "");
            }
        }

        private static void LoadFavorite(Form form, string location)
        {
            ListView favorites = Find<ListView>(form, "favoriteFolders");
            // Selects only the row whose Tag equals location and deselects every other row, so the
            // button loads that one favourite.
            foreach (ListViewItem item in favorites.Items) item.Selected = (string)item.Tag == location;
            Find<Button>(form, "selectFavoriteFolderButton").PerformClick();
            WaitUntilLoaded(form);
        }

        private static void WaitUntilLoaded(Form form)
        {
            Label progress = Find<Label>(form, "progressLabel");
            // Waits at most 200 passes of 20 ms, about four seconds, pumping messages on each
            // pass; on timeout it returns quietly and the next assertion fails.
            for (int i = 0; i < 200 && progress.Text != "Finished"; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static string[] Names(Form form)
        {
            // The names are sorted so that the assertions do not depend on the order in which the
            // list was filled.
            return Column(Find<ListView>(form, "documentsListView"), 0).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void FavoriteFolderLoadsItsFilesAndTheFiltersNarrowThem()
        {
            ClearRegistry(FoldersPath);
            CreateFiles("/tmp/ff", "a.xlsx", "b.docx", "c.pdf", "sub/d.xls", "e.txt");
            CreateFiles("/tmp/ff2", "x.xlsm", "y.pdf");
            SetValue(FoldersPath, @"\\tmp\ff", "ff|files");
            SetValue(FoldersPath, @"\\tmp\ff2", "ff2|more files");
            Form form = ClickRibbon(StartModule(), "File Finder Deluxe");

            LoadFavorite(form, @"\\tmp\ff");
            // sub/d.xls is listed and e.txt is not, so subfolders are searched and the .txt file
            // is left out.
            Assert.Equal(new[] { "a.xlsx", "b.docx", "c.pdf", "d.xls" }, Names(form));

            TextBox filter = Find<TextBox>(form, "templateNameTextBox");
            // "C.P" finds c.pdf, so the name filter ignores case.
            filter.Text = "C.P";
            Assert.Equal(new[] { "c.pdf" }, Names(form));
            filter.Text = "";

            CheckBox excel = Find<CheckBox>(form, "excelCheckbox");
            excel.Checked = true;
            Assert.Equal(new[] { "a.xlsx", "d.xls" }, Names(form));
            // Ticking Word leaves only the .docx file, so the box ticked last decides the list
            // rather than adding to Excel's files.
            Find<CheckBox>(form, "wordCheckbox").Checked = true;
            Assert.Equal(new[] { "b.docx" }, Names(form));
            Find<CheckBox>(form, "pdfCheckbox").Checked = true;
            Assert.Equal(new[] { "c.pdf" }, Names(form));

            // Loading another favourite lists both of its files even though the PDF box was ticked
            // last.
            LoadFavorite(form, @"\\tmp\ff2");
            Assert.Equal(new[] { "x.xlsm", "y.pdf" }, Names(form));
            excel.Checked = true;
            Assert.Equal(new[] { "x.xlsm" }, Names(form));

            // A type box ticked after the name filter changed narrows what the filter shows.
            excel.Checked = false;
            filter.Text = "x";
            // With the filter "x", PDF shows nothing, because y.pdf does not contain an x.
            Find<CheckBox>(form, "pdfCheckbox").Checked = true;
            Assert.Empty(Names(form));
            excel.Checked = true;
            Assert.Equal(new[] { "x.xlsm" }, Names(form));
            form.Close();
        }

        [Fact]
        public void TheFirstFavouriteFolderAndFileGetTheirKeysAndReachTheDescriptionPrompt()
        {
            // Both keys are cleared, so the buttons below must create them from nothing.
            ClearRegistry(FoldersPath, FavoritesPath);
            CreateFiles("/tmp/ff", "a.xlsx");
            Form form = ClickRibbon(StartModule(), "File Finder Deluxe");
            TreeView tree = Find<TreeView>(form, "folderTreeView");
            // The drive here is "/", so the tree joins its paths with "/" as this system does.
            tree.PathSeparator = "/";
            // Starts at the "/" root and expands each level before finding the next name,
            // descending through tmp to ff.
            TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "/");
            foreach (string name in new[] { "tmp", "ff" })
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
            }
            tree.SelectedNode = node;

            // The description prompt is a WPF window, which fails to load here and is reported
            // as an error; a missing key is reported the same way, before the prompt.
            var errors = new System.Collections.Generic.List<string>();
            // WhenShown drops its timer after the first match, so each expected Error box needs
            // its own handler, registered before the click that raises it.
            WhenShown("Error", box => { errors.Add(MessageText(box)); ClickButton(box, "OK"); });
            Find<Button>(form, "favoriteFolderButton").PerformClick();
            // The folders key exists even though the description prompt failed.
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(FoldersPath));

            Find<Button>(form, "folderButton").PerformClick();
            WaitUntilLoaded(form);
            Find<ListView>(form, "documentsListView").Items[0].Selected = true;
            WhenShown("Error", box => { errors.Add(MessageText(box)); ClickButton(box, "OK"); });
            Find<Button>(form, "addFavoriteButton").PerformClick();
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(FavoritesPath));
            // Exactly two errors are expected, one for each prompt, and neither may be a
            // null-reference message.
            Assert.Equal(2, errors.Count);
            Assert.All(errors, error => Assert.DoesNotContain("Object reference", error));
            form.Close();
        }
    }
}
