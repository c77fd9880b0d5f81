/*
 * Tests for the Dorvoza component model. Each test builds its components in memory, changes them
 * through the model's own calls (adding, converting, styling, resizing), and checks the resulting
 * order, ids, types and values. No state is shared between tests, and RenderTests.Screen supplies
 * the screen text that conversion reads.
 */
using System.Linq;
using Dorvoza.ComponentModel;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class ComponentModelTests
    {
        [Fact]
        public void SmartAddSortsByPositionAndPlacesShortcutsAndActions()
        {
            var root = new Root();
            var template = new ScreenTemplate();
            root.SmartAdd(template);
            template.SmartAdd(new TextComponent(2, 0) { Value = "b" });
            template.SmartAdd(new TextComponent(0, 5) { Value = "a" });
            // The expected a, b, c order shows that row 0 sorts before row 2 whatever the column,
            // and that two components at the same position keep the order they were added in.
            template.SmartAdd(new TextComponent(2, 0) { Value = "c" });

            // SmartAdd returns false for the shortcut, yet the shortcut still reaches the root's
            // ContextMenu, as the assert below shows, so the template must already sit under a
            // Root.
            Assert.False(template.SmartAdd(new ShortcutComponent(1, 1) { Key = "{F3}" }));
            Assert.True(template.SmartAdd(new SpeakWorkflowAction()));

            Assert.Equal(new[] { "a", "b", "c" }, template.FindComponents<TextComponent>(false).Select(t => t.Value));
            Assert.Equal("{F3}", root.FindFirst<ContextMenu>(false).FindFirst<ShortcutComponent>(false).Key);
            Assert.Single(template.FindFirst<Workflow>(false).FindComponents<SpeakWorkflowAction>(false));
        }

        [Fact]
        public void ContainersKeepOneLogoAndTheFooterLast()
        {
            var template = new ScreenTemplate();
            template.Append(new HeaderComponent(0, 0));
            template.AddFooter();
            template.Append(new TextComponent(1, 0));
            // The logo is added last but ends up first, and the footer added before the text still
            // ends up last. A second logo is refused.
            template.AddLogo("Banner");

            Assert.False(template.Append(new LogoComponent()));
            Assert.False(new SpanGroup().Append(new MessageComponent(0, 0)));
            Assert.Equal(new[] { ComponentType.Logo, ComponentType.Header, ComponentType.DataLabel, ComponentType.Footer },
                template.Select(Component.GetComponentType));
            Assert.Equal("Footer", ((IHtmlTag)template.GetComponent(3)).Id);
            // The header has no id, and the search for "Footer" passes it.
            Assert.True(template.InsertAfter("Footer", new TextComponent(2, 0)));
            // The inserted text lands ahead of the footer, which stays last at the new end.
            Assert.Equal("Footer", ((IHtmlTag)template.GetComponent(4)).Id);
        }

        [Fact]
        public void ConvertingAComponentReadsTheScreenAndTakesItsPlace()
        {
            var screen = RenderTests.Screen("", "   Name: Smith", "12. Exit");
            var template = new ScreenTemplate();
            var text = new TextComponent(1, 3) { Id = "name", Value = "Name:" };
            template.Append(text);
            template.Append(new TextComponent(2, 0) { Value = "12. Exit" });

            // Each conversion replaces the component in its parent, so after two conversions the
            // value sits where the text was.
            var header = Component.ConvertComponentType(text, ComponentType.Header, screen);
            var value = Component.ConvertComponentType(header, ComponentType.DataValue, screen);
            // The label is the whole screen text "12. Exit" and the value is "12".
            var menuItem = (MenuItemComponent)Component.ConvertComponentType(template.GetComponent(1), ComponentType.MenuItem, screen);

            Assert.Same(value, template.GetComponent(0));
            Assert.Equal(("name", "Name:"), (((IHtmlTag)header).Id, ((HeaderComponent)header).Value));
            Assert.Equal((ComponentType.DataValue, "[2,4:5]"), (Component.GetComponentType(value), ((TextComponent)value).CopyValue));
            Assert.Equal(("12. Exit", "12"), (menuItem.Label, menuItem.Value));
            var warning = Component.ConvertComponentType(value, ComponentType.WarningMessage, screen);
            // The copy value made for the data value carries over into the warning message.
            Assert.Equal((ComponentType.WarningMessage, "[2,4:5]"), (Component.GetComponentType(warning), ((MessageComponent)warning).CopyValue));
            // Converting to a footer is refused with an ArgumentOutOfRangeException.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Component.ConvertComponentType(menuItem, ComponentType.Footer, screen));
        }

        [Fact]
        public void StylePropertiesAreSetReplacedAndRemoved()
        {
            var header = new HeaderComponent(0, 0) { Style = "color:red;text-align:left" };

            // Replacing a property keeps its place, and the rewritten style ends with a semicolon.
            header.SetStyle("color", "blue");
            Assert.Equal("color:blue;text-align:left;", header.Style);
            header.SetStyleFontSize(12);
            Assert.Equal((int?)12, header.GetStyleFontSize());
            Assert.Equal("left", header.GetStyle("text-align"));

            header.Style = "color:red;color:blue;font-size:9pt;";
            // Both duplicate color entries are removed.
            header.RemoveStyle("color");
            Assert.Equal("font-size:9pt;", header.Style);
            Assert.Equal("none", header.GetStyle("display", "none"));
        }

        [Fact]
        public void TableCellsHoldOneComponentAndShrinkingMovesThemOut()
        {
            var template = new ScreenTemplate();
            var table = new TableComponent(template, 2, 3);
            template.Append(table);

            Assert.True(table.Insert(new TextComponent(0, 0) { Value = "a" }, 0, 2));
            // A cell holds one component, so a second insert into cell (0,2) fails. A message is
            // refused in any cell.
            Assert.False(table.Insert(new TextComponent(0, 0), 0, 2));
            Assert.False(table.Insert(new MessageComponent(0, 0), 1, 1));
            Assert.Equal(1, table.Count);
            // The copy is taken before the resize and keeps its three column widths.
            var copy = (TableComponent)table.CopyComponent();

            // Dropping column 2 moves "a" out of the table into the template right after it, and
            // the two remaining columns get equal widths of 49.5.
            table.ResizeColumns(2);

            Assert.Equal((2, 0), (table.ColumnCount, table.Count));
            Assert.Equal("a", ((TextComponent)template.GetComponent(1)).Value);
            Assert.Equal(new[] { 49.5f, 49.5f }, table.ColumnWidths);
            Assert.Equal(3, copy.ColumnWidths.Count);
        }
    }
}
