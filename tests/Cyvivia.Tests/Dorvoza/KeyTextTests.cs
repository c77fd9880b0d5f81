/*
 * Tests two selectors that build matching expressions from a screen: key text taken from a
 * component tree, and cursor zones taken from a template's fields. Each expression is then run
 * through TemplateMatcher against the screen it came from, where it must hold, and against a
 * screen where it must fail.
 */
using System.Linq;
using Dorvoza.ComponentModel;
using Dorvoza.KeyText;
using Dorvoza.Screen;
using Dorvoza.Template.Find;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class KeyTextTests
    {
        [Fact]
        public void KeyTextOfTheComponentsMatchesTheirScreen()
        {
            var screen = RenderTests.Screen("  RECEIVING 01", "", "Item : 12345", "1. Exit", "It's done", "Qty 5");
            var root = new Root();
            root.SmartAdd(new HeaderComponent(0, 0) { Value = "RECEIVING 01" });
            root.SmartAdd(new TextComponent(2, 0) { Value = "Item" });
            root.SmartAdd(new MenuItemComponent(3, 0, "1", "1. Exit"));
            root.SmartAdd(new ButtonComponent(4, 0, "It's done", "{Enter}"));
            root.SmartAdd(new TextComponent(5, 0) { Value = "Qty" });

            var keys = KeyTextSelector.SelectKeyText(root, screen);
            var expr = KeyTextSelector.KeyTextAsExpression(keys);

            // Words with digits are left out of headers and labels; a label takes its colon.
            Assert.Equal(new[] { "RECEIVING", "Item :", "1. Exit", "It's done", "Qty" }, keys);
            // A single quote inside a key is escaped with a backslash, as in It\'s done.
            Assert.Equal("orderMatch('RECEIVING','Item :','1. Exit','It\\'s done','Qty')", expr);
            Assert.True(TemplateMatcher.Match(screen, expr));
            // This screen lacks Item, the menu entry and the button text, so the ordered match
            // fails.
            Assert.False(TemplateMatcher.Match(RenderTests.Screen("  RECEIVING", "Qty"), expr));
        }

        [Fact]
        public void CursorZonesComeFromTheFieldsAndHoldTheCursor()
        {
            var screen = RenderTests.Screen("MAIN", "", "Item: _____");
            var template = new ScreenTemplate();
            template.Append(new FieldComponent(2, 6) { MaxLength = "5" });

            var zones = CursorZoneSelector.Select(template, screen);

            // The field at zero-based row 2, column 6 prints as [3,7:6], so the printed zones
            // count rows and columns from one.
            Assert.Equal(new[] { "[1,1:1]", "[3,7:6]" }, zones.Select(z => z.ToString()));
            // Dropping the first zone makes the match fail, so both zones are needed for the
            // expression to hold on this screen.
            Assert.False(TemplateMatcher.Match(screen, CursorZoneSelector.AsExpression(zones.Skip(1))));
            Assert.True(TemplateMatcher.Match(screen, CursorZoneSelector.AsExpression(zones)));
        }
    }
}
