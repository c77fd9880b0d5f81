/*
 * Runs match expressions against screens built row by row, checking which screens they accept, the
 * key-text locations they record, and a location row computed from the current row.
 */
using System.Linq;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.Template.Find;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class TemplateMatchTests
    {
        private static IScreenData Screen(params string[] rows)
        {
            var screen = new ThemeScreenTemplate.ThemeScreenData();
            for (int row = 0; row < rows.Length; row++)
            {
                screen.SetText(row, 0, rows[row]);
            }
            return screen;
        }

        [Fact]
        public void MatchExpressionTellsItsScreenFromAnother()
        {
            const string expr = "orderMatch('MAIN','Receive') and verifyText('[1,1:4]','MAIN') and cursorZone('[2,1:3]','[1,1:3]')";

            Assert.True(TemplateMatcher.Match(Screen("MAIN MENU", "", "1. Receive"), expr));
            // The matcher records where the key texts were found: MAIN at row 1, columns 1 to 4,
            // and Receive after "1. " at row 3, column 4, length 7.
            Assert.Equal(new[] { "[1,1:4]", "[3,4:7]" }, Verify.FoundKeyTextLocations.Value.Select(l => l.ToString()));
            Assert.False(TemplateMatcher.Match(Screen("SIGN ON", "", "1. Receive"), expr));

            var screen = Screen("MAIN");
            Assert.True(TemplateMatcher.Match(screen, "true"));
            Assert.False(TemplateMatcher.Match(screen, "false"));
            Assert.False(TemplateMatcher.Match(screen, ""));
            // Row 2 of this one-row screen is empty, so both inner tests fail and not makes the
            // whole expression true.
            Assert.True(TemplateMatcher.Match(screen, "notEmpty('[1,1:4]') and not (verifyText('[2]','MAIN') or notEmpty('[2]'))"));
        }

        [Fact]
        public void LocationRowMayBeAnExpressionOfTheCurrentRow()
        {
            // Parse reads the row from this shared context, so it is set first; row + 1 then gives
            // 4.
            ScreenLocationContext.Get().Row = 3;

            Assert.Equal("[4,5:10]", ScreenLocation.Parse("[${row+1},5:10]").ToString());
        }
    }
}
