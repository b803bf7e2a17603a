using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class FileFinderTests
    {
        private const string FoldersPath = @"SOFTWARE\RenmeTix\Folders";

        private static void CreateFiles(string folder, params string[] names)
        {
            Directory.CreateDirectory(folder);
            foreach (string name in names)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
                File.WriteAllText(Path.Combine(folder, name), "");
            }
        }

        private static void LoadFavorite(Form form, string location)
        {
            ListView favorites = Find<ListView>(form, "favoriteFolders");
            foreach (ListViewItem item in favorites.Items) item.Selected = (string)item.Tag == location;
            Find<Button>(form, "selectFavoriteFolderButton").PerformClick();
            Label progress = Find<Label>(form, "progressLabel");
            for (int i = 0; i < 200 && progress.Text != "Finished"; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static string[] Names(Form form)
        {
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
            Assert.Equal(new[] { "a.xlsx", "b.docx", "c.pdf", "d.xls" }, Names(form));

            TextBox filter = Find<TextBox>(form, "templateNameTextBox");
            filter.Text = "C.P";
            Assert.Equal(new[] { "c.pdf" }, Names(form));
            filter.Text = "";

            CheckBox excel = Find<CheckBox>(form, "excelCheckbox");
            excel.Checked = true;
            Assert.Equal(new[] { "a.xlsx", "d.xls" }, Names(form));
            Find<CheckBox>(form, "wordCheckbox").Checked = true;
            Assert.Equal(new[] { "b.docx" }, Names(form));
            Find<CheckBox>(form, "pdfCheckbox").Checked = true;
            Assert.Equal(new[] { "c.pdf" }, Names(form));

            LoadFavorite(form, @"\\tmp\ff2");
            Assert.Equal(new[] { "x.xlsm", "y.pdf" }, Names(form));
            excel.Checked = true;
            Assert.Equal(new[] { "x.xlsm" }, Names(form));
            form.Close();
        }
    }
}
