/*
 * Tests the layout manager opened by "Keep My Layout". Layouts are registry values under
 * pageSetups, named by the layout, with pipe-separated settings as data. The tests rename and
 * delete layouts, edit one through the configuration window and reopen it, and mark a favourite
 * under the Settings key. Each modal dialog is answered by a WhenShown handler registered before
 * the click that opens it, because PerformClick blocks until the dialog closes.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static getTemplatesList.Tests.TestSupport;

namespace getTemplatesList.Tests
{
    public class PageSetupManagementTests
    {
        private const string LayoutsPath = @"SOFTWARE\MCUtil\pageSetups";
        private const string SettingsPath = @"SOFTWARE\MCUtil\Settings";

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
            // The handler types the new name into the dialog's only text box and confirms it from
            // inside the modal loop that PerformClick enters.
            WhenShown("Rename Layout", rename =>
            {
                rename.Controls.OfType<TextBox>().Single().Text = "Bill";
                ClickButton(rename, "OK");
            });
            Find<Button>(form, "renameLayoutButton").PerformClick();
            // Renaming moves the data unchanged to the new value name and removes the old one.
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

        [Fact]
        public void EditedLayoutIsSavedUnderItsNameAndShownAgain()
        {
            ClearRegistry(LayoutsPath);
            // The fields are orientation, margins, scaling, print title, then the six header and
            // footer texts; Title is the left header and "Page 1" the centre footer.
            SetValue(LayoutsPath, "Invoice", "Portrait|1|1|1|1|0.5|0.5|FitToPage|True|Title||||Page 1|");
            Form form = ClickRibbon(StartModule(), "Keep My Layout");
            Find<ListView>(form, "layoutsListView").Items[0].Selected = true;

            WhenShown("Laoyt Configuration", window =>
            {
                // The left header's text is carried in its button's Tag rather than in the
                // button's own text.
                Assert.Equal("Title", Find<Button>(window, "headerLeftButton").Tag);
                Find<RadioButton>(window, "landscapeRadioButton").Checked = true;
                Find<NumericUpDown>(window, "leftMarginNumeric").Value = 2.5m;
                Find<RadioButton>(window, "customScalingRadioButton").Checked = true;
                Find<NumericUpDown>(window, "columnScalingNumeric").Value = 85;
                Find<RadioButton>(window, "printTitleRadioButtonNo").Checked = true;
                Find<CheckBox>(window, "footerCenterCheckBox").Checked = false;
                Find<Button>(window, "saveButton").PerformClick();
            });
            Find<Button>(form, "editLayoutButton").PerformClick();
            // Traced: Portrait becomes Landscape, the second margin becomes 2.5, FitToPage becomes
            // 85, True becomes False, and unticking the centre footer empties "Page 1".
            Assert.Equal("Landscape|1|2.5|1|1|0.5|0.5|85|False|Title|||||", GetValue(LayoutsPath, "Invoice"));

            bool shown = false;
            WhenShown("Laoyt Configuration", window =>
            {
                // Reopening must restore each saved choice. The scaling box is enabled because a
                // number, not FitToPage, was stored, and the checkboxes follow empty and non-empty
                // header and footer fields.
                shown = Find<RadioButton>(window, "landscapeRadioButton").Checked
                    && Find<NumericUpDown>(window, "leftMarginNumeric").Value == 2.5m
                    && Find<NumericUpDown>(window, "columnScalingNumeric").Value == 85
                    && Find<NumericUpDown>(window, "columnScalingNumeric").Enabled
                    && Find<RadioButton>(window, "printTitleRadioButtonNo").Checked
                    && Find<CheckBox>(window, "headerLeftCheckBox").Checked
                    && !Find<CheckBox>(window, "footerCenterCheckBox").Checked;
                // The window is closed without saving, so the stored layout stays as written
                // above.
                window.Close();
            });
            Find<Button>(form, "editLayoutButton").PerformClick();
            Assert.True(shown);
            form.Close();
        }

        [Fact]
        public void SetAsFavoriteStoresTheSelectedNameAndMarksItsRow()
        {
            ClearRegistry(LayoutsPath, SettingsPath);
            // Empty data is enough for a layout to be listed.
            SetValue(LayoutsPath, "Invoice", "");
            SetValue(LayoutsPath, "Report", "");
            Form form = ClickRibbon(StartModule(), "Keep My Layout");
            ListView list = Find<ListView>(form, "layoutsListView");

            WhenShown("No Layout Selected", message => ClickButton(message, "OK"));
            // With no row selected, the message is shown and no favourite is written.
            Find<Button>(form, "setFavoriteButton").PerformClick();
            Assert.Null(GetValue(SettingsPath, "Favorite Layout"));

            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Report").Selected = true;
            Find<Button>(form, "setFavoriteButton").PerformClick();
            Assert.Equal("Report", GetValue(SettingsPath, "Favorite Layout"));
            // Only the favourite's row is drawn bold.
            Assert.Equal(new[] { "Report" }, list.Items.Cast<ListViewItem>().Where(i => i.Font.Bold).Select(i => i.Text));
            form.Close();
        }
    }
}
