/*
 * Tests the HTML and CSS that the render code writes. Screen builds a themed screen from plain
 * rows, and Render runs a renderer into a memory stream and decodes the bytes as UTF-8; the other
 * test classes here use both helpers too. The tests cover the native mode that writes one span per
 * cell, the modern mode where each component writes its own element, the default theme's CSS,
 * messages that appear under a match or are carried over from a message screen, and tables whose
 * rows alternate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dorvoza.ComponentModel;
using Dorvoza.Render;
using Dorvoza.Screen;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class RenderTests
    {
        /// <summary>
        /// Each string is placed at column 0 of the row with the same index; rows that are not
        /// given keep the screen's defaults.
        /// </summary>
        internal static ThemeScreenTemplate.ThemeScreenData Screen(params string[] rows)
        {
            var screen = new ThemeScreenTemplate.ThemeScreenData();
            for (int row = 0; row < rows.Length; row++)
            {
                screen.SetText(row, 0, rows[row]);
            }
            return screen;
        }

        /// <summary>
        /// The null and true arguments are the same in every test; only the native-mode test passes
        /// key text.
        /// </summary>
        internal static string Render(HtmlScreenRenderer renderer, IScreenData screen, IComponent component, List<ScreenLocation> keyText = null)
        {
            var stream = new MemoryStream();
            renderer.Render(screen, component, null, stream, true, keyText);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        [Fact]
        public void NativeScreenIsOneSpanPerCellWithKeyTextOutlined()
        {
            HtmlScreenRenderer renderer = new NativeModeRendererSpans(new ScreenHelper());

            // Key text at one-based row 1, column 6, length 4 covers the MENU cells at zero-based
            // columns 5 to 8, which the asserts find inside the KeyText0 outline.
            var html = Render(renderer, Screen("MAIN MENU"), null, new List<ScreenLocation> { new ScreenLocation(1, 6, 4) });

            // Cell 0,0 carries the char-cursor class.
            Assert.StartsWith("<pre><span id=\"nativeMode\" class=\"NativeMode\"><span data-row=\"0\" data-col=\"0\" class=\"char-cursor\">M</span>", html);
            Assert.Contains("<span id=\"KeyText0\" class=\"KeyTextOutline\"><span data-row=\"0\" data-col=\"5\" class=\"\">M</span>", html);
            Assert.Contains("<span data-row=\"0\" data-col=\"8\" class=\"\">U</span></span><span data-row=\"0\" data-col=\"9\"", html);
            // The output holds 24 newline characters although only one row was given, so the blank
            // rows are written too.
            Assert.Equal(24, html.Split('\n').Length - 1);
        }

        [Fact]
        public void ModernScreenWritesEachComponentThroughItsRenderer()
        {
            var template = new ScreenTemplate { Name = "T1", Id = "screen" };
            template.Append(new HeaderComponent(0, 0) { Id = "title", Value = "MAIN MENU" });
            // The field has no value of its own: its CopyValue [2,7:4] points at the 1234 after
            // "Item: " (zero-based column 6), which comes out as the input's value.
            template.Append(new FieldComponent(1, 6) { CopyValue = "[2,7:4]", MaxLength = "4" });
            template.Append(new ButtonComponent(2, 0, "OK", "{Enter}") { Id = "ok" });

            var html = Render(new HtmlScreenRenderer(RenderMode.DisplayEdit, null), Screen("MAIN MENU", "Item: 1234"), template);

            Assert.Equal(
                "<div id=\"screen\" class=\"component-element ModernScreen\">" +
                "<div id=\"title\" class=\"component-element ModernTitle Spannable Tableable Footerable\">MAIN MENU</div>" +
                "<input id=\"input-00010006\" class=\"component-element ModernInputField Spannable Tableable Footerable\" type=\"text\" maxlength=\"4\" value=\"1234\" />" +
                "<div id=\"ok\" class=\"component-element ModernButtonDiv Spannable Tableable Footerable\" onclick=\"Velocity.buttonAction('{Enter}')\">" +
                "<input type=\"button\" class=\"ModernButton\" value=\"OK\" /></div>" +
                "</div>", html);
        }

        [Fact]
        public void ThemeCssHasARuleForEachStyledKind()
        {
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                BuildThemeCss.Build(ThemeScreenTemplate.CreateDefaultTheme(), writer);
            }
            // The writer is disposed first so that its buffer is flushed; MemoryStream.ToArray
            // still works after the stream is closed. The split treats CR and LF alike and drops
            // empty entries.
            var css = Encoding.UTF8.GetString(stream.ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // The body rule has to come first.
            Assert.Equal("body { background-color:#333333;}", css[0]);
            Assert.Contains(".ModernTitle {text-align:center;color:#FFFFFF;}", css);
            Assert.Contains(".ModernInputField {text-align:left;}", css);
            Assert.Contains(".ModernMessage.error {text-align:left;}", css);
        }

        [Fact]
        public void MessagesShowWhenTheirMatchHoldsAndAMessageScreenIsInsertedOnce()
        {
            var renderer = new HtmlScreenRenderer(RenderMode.DisplayEdit, null);
            var messageScreen = new Root();
            messageScreen.SmartAdd(new MessageComponent(0, 0) { Type = MessageComponent.MsgType.Error, Value = "Item not found" });
            var template = new ScreenTemplate();
            template.Append(new MessageComponent(0, 0) { InsertMessage = "auto" });
            template.Append(new MessageComponent(1, 0) { Value = "Check the item", Match = "orderMatch('ERROR')" });

            // The template's auto message shows the text of the message screen rendered just
            // before it, and only on the next render. The matched message shows for the ERROR
            // screen, and the third render shows neither.
            Assert.Contains(">Item not found</div>", Render(renderer, Screen("Item not found"), messageScreen));
            var next = Render(renderer, Screen("ERROR"), template);
            var again = Render(renderer, Screen("OK"), template);

            Assert.Contains("<div class=\"component-element ModernMessage error\"><div class=\"MessageDescription error\">Item not found</div></div>", next);
            Assert.Contains("Check the item", next);
            Assert.DoesNotContain("Item not found", again);
            Assert.DoesNotContain("Check the item", again);
        }

        [Fact]
        public void TableCellsAndMenuItemsRenderThroughTheFactory()
        {
            var table = new TableComponent(null, 2, 1) { Id = "tbl", AlternatingRowColor = "#80FF0000" };
            // Insert puts the item at table row 1, column 0, so row 0 renders as ModernEmpty; the
            // single quote in the menu value is escaped inside the onClick script.
            table.Insert(new MenuItemComponent(0, 0, "it's 1", "Receive") { Id = "m1" }, 1, 0);

            // The colour reads as #AARRGGBB: alpha 0x80 is 128/255 ≈ 0.502 and red FF is 255,
            // giving rgba(255,0,0,0.502), which is applied to the odd row only.
            var html = Render(new HtmlScreenRenderer(RenderMode.DisplayEdit, null), Screen(), table);

            Assert.Equal(
                "<table id=\"tbl\" class=\"ModernTable Footerable\" style=\"width:100%;\">" +
                "<tr class=\"row-even\"><td style=\"width:100%;\"><div class=\"ModernEmpty\" /></td></tr>" +
                "<tr class=\"row-odd\" style=\"background-color:rgba(255,0,0,0.502)\"><td style=\"width:100%;\">" +
                "<div id=\"m1\" class=\"component-element ModernMenuItem Tableable Footerable\">" +
                "<input class=\"ModernMenuButton\" type=\"button\" value=\"Receive\" onClick=\"Velocity.menuAction('it\\'s 1')\" /></div>" +
                "</td></tr></table>", html);
        }

        [Fact]
        public void TableResizedToThreeRowsRendersThreeRows()
        {
            var table = new TableComponent(null, 1, 1) { Id = "tbl" };
            table.ResizeRows(3);

            var html = Render(new HtmlScreenRenderer(RenderMode.DisplayEdit, null), Screen(), table);

            // The row classes alternate by index, starting with row-even at row 0, so three rows
            // give even, odd, even.
            Assert.Equal(new[] { "row-even", "row-odd", "row-even" },
                Regex.Matches(html, "<tr class=\"([a-z-]+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }
    }
}
