/*
 * Checks the favourite files list opened from the "Favourite List - Files" ribbon button, using
 * registry values written as the File Finder form writes them. The first test loads two entries,
 * filters them and deletes one; the second opens a missing file and reads the message it shows.
 * Each test clears the favourites key first, because the tests share the current user's registry.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using getTemplatesList.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class FavoriteFilesTests
    {
        /// <summary>
        /// A different key from the shortcuts key; each value is named by the file's path.
        /// </summary>
        private const string FavoritesPath = @"SOFTWARE\RenmeTix\Favorites";

        /// <summary>The password encryption of File Finder, which saves favourites too.</summary>
        private static string EncryptAsFileFinder(string password)
        {
            // Calls fileFinder's private static EncryptPassword through reflection, so the stored
            // password is in the form that fileFinder writes.
            return (string)typeof(fileFinder).GetMethod("EncryptPassword", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { password });
        }

        [Fact]
        public void FilesWithPasswordsSavedByFileFinderLoadFilterAndDelete()
        {
            ClearRegistry(FavoritesPath);
            // The data is "name|encrypted password|description". The second entry below has an
            // empty password field.
            SetValue(FavoritesPath, @"\\tmp\docs\budget.xlsx", "budget.xlsx|" + EncryptAsFileFinder("s3cret") + "|yearly numbers");
            SetValue(FavoritesPath, @"\\tmp\docs\notes.docx", "notes.docx||meeting notes");
            Form form = ClickRibbon(StartModule(), "Favourite List - Files");
            ListView list = Find<ListView>(form, "documentsListView");

            Assert.Equal(new[] { "budget.xlsx", "notes.docx" }, Column(list, 0));
            var budget = ((string Name, string FileLocation, string Password, string FileDescription))list.Items[0].Tag;
            // The Tag is a named tuple, and its password has been decrypted back to the plain
            // text.
            Assert.Equal("s3cret", budget.Password);

            // Neither the name nor the path of notes.docx contains "meeting", so the filter
            // matches its description, in any case.
            Find<TextBox>(form, "favoriteNameTextBox").Text = "MEETING";
            Assert.Equal(new[] { "notes.docx" }, Column(list, 0));

            list.Items[0].Selected = true;
            Find<Button>(form, "deleteFavoriteButton").PerformClick();
            // Deleting removes the registry value as well as the list item.
            Assert.Null(GetValue(FavoritesPath, @"\\tmp\docs\notes.docx"));
            Assert.Empty(list.Items);
            form.Close();
        }

        [Fact]
        public void OpeningAMissingFileShowsItsPathInTheMessageBox()
        {
            ClearRegistry(FavoritesPath);
            SetValue(FavoritesPath, @"\\tmp\docs\gone.xlsx", "gone.xlsx||old");
            Form form = ClickRibbon(StartModule(), "Favourite List - Files");
            ListView list = Find<ListView>(form, "documentsListView");
            list.Items[0].Selected = true;

            string label = null, path = null;
            // Registered before the click because the message is modal; it also reads the label
            // and the path box.
            WhenShown("File Not Found", message =>
            {
                label = Find<Label>(message, "labelMessage").Text;
                path = Find<TextBox>(message, "pathTextBox").Text;
                ClickButton(message, "OK");
            });
            Find<Button>(form, "openButton").PerformClick();

            Assert.Equal("The file could not be found at location:", label);
            Assert.Equal(@"\\tmp\docs\gone.xlsx", path);
            // After the message the list form stays open.
            Assert.False(form.IsDisposed);
            form.Close();
        }
    }
}
