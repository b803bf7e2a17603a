/*
 * Checks how FormStyler.Apply colours buttons. Names listed in the options are styled first, and
 * unlisted buttons fall back to guesses made from their names. A button that matches neither a
 * list nor a guess keeps a white background with primary-coloured text.
 */
using System.Drawing;
using System.Windows.Forms;
using getTemplatesList.UI;
using Xunit;

namespace getTemplatesList.Tests
{
    public class FormStylerTests
    {
        [Fact]
        public void NamedButtonsTakeTheirStyleAndTheOthersFollowTheNameGuesses()
        {
            var form = new Form();
            Button AddButton(string name)
            {
                var button = new Button { Name = name };
                form.Controls.Add(button);
                return button;
            }
            Button listedPrimary = AddButton("renameLayoutButton");
            Button listedTertiary = AddButton("purgeButton");
            Button listedSecondaryButGuessedPrimary = AddButton("saveButton");
            Button guessedPrimary = AddButton("btnLookup");
            Button guessedTertiary = AddButton("removeButton");
            Button plain = AddButton("closeButton");

            // The first list is matched without regard to case, as RENAMELAYOUTBUTTON styles
            // renameLayoutButton. saveButton, in the second list, still comes out primary, and
            // purgeButton, in the third, comes out danger red.
            FormStyler.Apply(form, new FormStyleOptions(new[] { "RENAMELAYOUTBUTTON" }, new[] { "saveButton" }, new[] { "purgeButton" }));

            Color primary = Color.FromArgb(41, 120, 200), danger = Color.FromArgb(204, 43, 54);
            Assert.Equal(primary, listedPrimary.BackColor);
            Assert.Equal(danger, listedTertiary.BackColor);
            Assert.Equal(primary, listedSecondaryButGuessedPrimary.BackColor);
            Assert.Equal(primary, guessedPrimary.BackColor);
            Assert.Equal(danger, guessedTertiary.BackColor);
            // closeButton matches no list and no name guess, so it gets a white background with
            // primary-coloured text.
            Assert.Equal(Color.White, plain.BackColor);
            Assert.Equal(primary, plain.ForeColor);
        }
    }
}
