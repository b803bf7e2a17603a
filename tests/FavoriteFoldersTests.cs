/*
 * Tests the favourite-folders window from start to finish. Each test seeds registry values under
 * the folders key, opens the window through the module's ribbon button and reads the list's
 * columns back. The first test checks the list as the filter text, column sorting, deletion and
 * the open button act on it. The second checks that a value stored under a display name is
 * rewritten under its folder path.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class FavoriteFoldersTests
    {
        private const string FoldersPath = @"SOFTWARE\RenmeTix\Folders";

        [Fact]
        public void FoldersLoadFilterSortDeleteAndOpen()
        {
            ClearRegistry(FoldersPath, @"Software\RenmeTix\Settings");
            Directory.CreateDirectory("/tmp/fav/Alpha");
            // Each value is named by the folder path, and its data holds "display
            // name|description"; columns 0 and 1 show those two parts.
            SetValue(FoldersPath, @"\\tmp\fav\Alpha", "Alpha|first");
            SetValue(FoldersPath, @"\\tmp\fav\Beta", "Beta|budget");
            SetValue(FoldersPath, @"\\srv\Gamma", "Gamma|graphs");
            Form form = ClickRibbon(StartModule(), "Favourite List - Folders");
            ListView list = Find<ListView>(form, "foldersListView");
            TextBox filter = Find<TextBox>(form, "favoriteNameTextBox");

            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Column(list, 0));
            // "BUDGET" matches Beta only through its description, in any case, while "fav" matches
            // paths and "gamma" a name.
            filter.Text = "BUDGET";
            Assert.Equal(new[] { "Beta" }, Column(list, 0));
            filter.Text = "fav";
            Assert.Equal(new[] { "Alpha", "Beta" }, Column(list, 0));
            filter.Text = "gamma";
            Assert.Equal(new[] { "Gamma" }, Column(list, 0));
            filter.Text = "";

            // The first click sorts the descriptions ascending and the second reverses them, which
            // leaves Gamma's row first.
            ClickColumn(list, 1);
            Assert.Equal(new[] { "budget", "first", "graphs" }, Column(list, 1));
            ClickColumn(list, 1);
            Assert.Equal(new[] { "graphs", "first", "budget" }, Column(list, 1));

            // Row 0 is Gamma after the descending sort, so deleting it removes the \\srv\Gamma
            // value.
            list.Items[0].Selected = true;
            Find<Button>(form, "deleteFavoriteButton").PerformClick();
            Assert.Null(GetValue(FoldersPath, @"\\srv\Gamma"));
            Assert.Equal(new[] { "Alpha", "Beta" }, Column(list, 0));

            // With Gamma gone, row 0 is Alpha; opening it launches explorer and disposes the
            // window.
            list.Items[0].Selected = true;
            Find<Button>(form, "openButton").PerformClick();
            // Mono splits the argument string as a shell does, so \\tmp\fav\Alpha arrives without
            // its backslashes.
            Assert.Equal(@"\tmpfavAlpha", WaitForExplorer());
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AnOldFormatEntryMovesUnderItsPathAndKeepsItsChosenName()
        {
            ClearRegistry(FoldersPath);
            SetValue(FoldersPath, "Project papers", @"\\tmp\fav\Docs|older");
            Form form = ClickRibbon(StartModule(), "Favourite List - Folders");
            ListView list = Find<ListView>(form, "foldersListView");

            // The old value "Project papers" held "path|description"; loading moves it under the
            // path as "name|description" and deletes the old name.
            Assert.Equal("Project papers|older", GetValue(FoldersPath, @"\\tmp\fav\Docs"));
            Assert.Null(GetValue(FoldersPath, "Project papers"));
            Assert.Equal(new[] { "Project papers" }, Column(list, 0));
            Assert.Equal(new[] { @"\\tmp\fav\Docs" }, Column(list, 2));
            form.Close();
        }

        private static void ClickColumn(ListView list, int column)
        {
            // OnColumnClick is protected, so it is invoked by reflection to raise ColumnClick as a
            // header click would.
            typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(list, new object[] { new ColumnClickEventArgs(column) });
        }
    }
}
