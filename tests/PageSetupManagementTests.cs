using System.Linq;
using System.Windows.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class PageSetupManagementTests
    {
        private const string LayoutsPath = @"SOFTWARE\MCUtil\pageSetups";

        [Fact]
        public void LayoutsAreListedRenamedAndDeleted()
        {
            ClearRegistry(LayoutsPath);
            SetValue(LayoutsPath, "Invoice", "Portrait");
            SetValue(LayoutsPath, "Report", "Landscape");
            Form form = ClickRibbon(StartModule(), "Keep My Layout");
            ListView list = Find<ListView>(form, "layoutsListView");
            Assert.Equal(new[] { "Invoice", "Report" }, Column(list, 0).OrderBy(n => n));

            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Invoice").Selected = true;
            WhenShown("Rename Layout", rename =>
            {
                rename.Controls.OfType<TextBox>().Single().Text = "Bill";
                ClickButton(rename, "OK");
            });
            Find<Button>(form, "renameLayoutButton").PerformClick();
            Assert.Equal("Portrait", GetValue(LayoutsPath, "Bill"));
            Assert.Null(GetValue(LayoutsPath, "Invoice"));
            Assert.Equal(new[] { "Bill", "Report" }, Column(list, 0).OrderBy(n => n));

            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Report").Selected = true;
            WhenShown("Confirm Deletion", confirm => ClickButton(confirm, "Yes"));
            Find<Button>(form, "deleteLayoutButton").PerformClick();
            Assert.Null(GetValue(LayoutsPath, "Report"));
            Assert.Equal(new[] { "Bill" }, Column(list, 0));
            form.Close();
        }
    }
}
