/*
 * Checks that screen templates written by TemplateWriter and read back by TemplateReader keep
 * their values, and that TemplateReader upgrades or repairs older and incomplete XML. Each test
 * either builds a Templates tree of groups, templates and components in memory and passes it
 * through RoundTrip, or feeds hand-written XML through Read. It then looks templates up by name
 * and components by position or type. GetComponent indexes components in the order they were
 * appended, so each test appends them in a known order.
 */
using System.IO;
using System.Linq;
using System.Text;
using Dorvoza.ComponentModel;
using Dorvoza.Template;
using Dorvoza.Template.IO;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class TemplateFileTests
    {
        /// <summary>
        /// Writes the tree into one in-memory stream and reads it back from that same stream. The
        /// rewind to position 0 between the two steps is needed because writing leaves the position
        /// at the end, where the reader would find no data.
        /// </summary>
        private static Templates RoundTrip(Templates templates)
        {
            var stream = new MemoryStream();
            new TemplateWriter().WriteTemplates(stream, templates);
            stream.Position = 0;
            return TemplateReader.ReadTemplates(stream);
        }

        /// <summary>
        /// Encodes hand-written XML as UTF-8 bytes so tests can give the reader file contents with
        /// no version attribute or with attributes left out.
        /// </summary>
        private static Templates Read(string xml)
        {
            return TemplateReader.ReadTemplates(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void WrittenTemplatesReadBackWithTheSameValues()
        {
            var group = new ScreenGroup { Name = "default" };
            var template = new ScreenTemplate { Name = "T1", Match = "orderMatch('MAIN')", OnEnter = "enter()" };
            template.Append(new HeaderComponent(0, 10) { Id = "title", Value = "MAIN MENU", Style = "color:red;" });
            // No Id is set here. The test expects the reader to return input-00020005 for row 2,
            // column 5, each number padded to four digits, and a copy value of [3,6], one more
            // than each coordinate.
            template.Append(new FieldComponent(2, 5) { OnFocus = "focused()", OnBlur = "left()", MaxLength = "8" });
            template.Append(new ButtonComponent(3, 0, "OK", "{Enter}") { Id = "ok", ButtonStyleClass = "big" });
            group.Add(template);
            var templates = new Templates();
            templates.Add(group);

            var read = RoundTrip(templates);

            Assert.Equal("default", read.Single().Name);
            var copy = read.FindScreenTemplate("T1");
            Assert.Equal("orderMatch('MAIN')", copy.Match);
            Assert.Equal("enter()", copy.OnEnter);
            // Components come back in append order, so index 0 is the header, 1 the field and 2
            // the button.
            var header = (HeaderComponent)copy.GetComponent(0);
            Assert.Equal(("title", "MAIN MENU", "color:red;", 0, 10), (header.Id, header.Value, header.Style, header.ScreenRow, header.ScreenCol));
            var field = (FieldComponent)copy.GetComponent(1);
            Assert.Equal(("input-00020005", "[3,6]", "8", "focused()", "left()"), (field.Id, field.CopyValue, field.MaxLength, field.OnFocus, field.OnBlur));
            var button = (ButtonComponent)copy.GetComponent(2);
            Assert.Equal(("ok", "OK", "{Enter}", "big"), (button.Id, button.Value, button.OnClick, button.ButtonStyleClass));
        }

        [Fact]
        public void EmptyLayoutAndSpanGroupKeepTheTemplatesAfterThem()
        {
            // An empty Layout and an empty SpanGroup are containers with no children. The test
            // checks that reading them keeps both in T1, so its count stays 2, and does not
            // swallow T2 or its header that follow.
            var group = new ScreenGroup { Name = "g" };
            var empty = new ScreenTemplate { Name = "T1", Match = "true" };
            empty.Append(new Layout());
            empty.Append(new SpanGroup());
            group.Add(empty);
            var next = new ScreenTemplate { Name = "T2", Match = "true" };
            next.Append(new HeaderComponent(0, 0) { Value = "Next" });
            group.Add(next);
            var templates = new Templates();
            templates.Add(group);

            var read = RoundTrip(templates);

            Assert.Equal(2, read.FindScreenTemplate("T1").Count);
            Assert.Equal("Next", read.FindScreenTemplate("T2").FindFirst<HeaderComponent>(false).Value);
        }

        [Fact]
        public void VersionZeroFileIsUpgraded()
        {
            // This XML has no version attribute, so it is read as version 0 and goes through each
            // upgrade step up to the current version.
            var read = Read(
                "<templates><screen-group name='g'>" +
                "<screen-template name='menu' match='true'>" +
                "<menu-item start-row='3' start-column='1' label='Receive' value='1'/>" +
                "<shortcut-item key='CE36' label='Euro'/><shortcut-item key='F3' label='Exit'/>" +
                "</screen-template>" +
                "<screen-template name='global' match='true'></screen-template>" +
                "</screen-group></templates>");

            Assert.Equal(Templates.Version_Current, read.Version);
            // The template written as menu is looked up as T1, so the test expects the upgrade to
            // rename it; NextAutoNumber is expected to be 2 afterwards.
            var menu = read.FindScreenTemplate("T1");
            // The menu item value 1 is expected to gain {AutoEnter} after the upgrade.
            Assert.Equal("1{AutoEnter}", ((MenuItemComponent)menu.GetComponent(0)).Value);
            // 0 to 1 turns a 4-digit hex key into {hex:...}, 1 to 2 maps it into the private use area.
            Assert.Equal("{hex:20AC}", ((ShortcutComponent)menu.GetComponent(1)).Key);
            // A named key such as F3 is expected to come back wrapped in braces as {F3}.
            Assert.Equal("{F3}", ((ShortcutComponent)menu.GetComponent(2)).Key);
            // The template named global keeps its name, but its match expression is expected to
            // become false.
            Assert.Equal("false", read.FindScreenTemplate("global").Match);
            Assert.Equal(2, read.NextAutoNumber);
        }

        [Fact]
        public void TableWithoutAColumnCountKeepsTheComponentsAfterIt()
        {
            // Version 3 XML with a table that has a row-count but no column-count attribute.
            var read = Read(
                "<templates version='3'><screen-group name='g'><screen-template name='T1' match='true'>" +
                "<table row-count='2'><display-text value='a'/></table><header value='After'/>" +
                "</screen-template></screen-group></templates>");

            var template = read.FindScreenTemplate("T1");
            // A missing column count is expected to default to 1, and the header after the closing
            // table tag must still be read into the same template.
            Assert.Equal(1, template.FindFirst<TableComponent>(false).ColumnCount);
            Assert.Equal("After", template.FindFirst<HeaderComponent>(false).Value);
        }

        [Fact]
        public void WorkflowActionsAndEmptyTemplatesSurviveARoundTrip()
        {
            var group = new ScreenGroup { Name = "g" };
            group.Add(new ScreenTemplate { Name = "T0", Match = "true" });
            var template = new ScreenTemplate { Name = "T1", Match = "true" };
            var listen = new ListenWorkflowAction { OnListenStarted = "started()" };
            listen.Grammars.AddRange(new[] { "yes", "no" });
            // SmartAdd, unlike Append, is expected to gather the workflow actions into a Workflow
            // component, which the asserts reach through FindFirst<Workflow>.
            template.SmartAdd(listen);
            // This action has no grammars, which checks that an empty list is written and read
            // back as empty rather than lost.
            template.SmartAdd(new ListenWorkflowAction());
            template.SmartAdd(new SpeakWorkflowAction { RunScript = "say()" });
            template.Append(new HeaderComponent(0, 0) { Value = "After" });
            group.Add(template);
            var templates = new Templates();
            templates.Add(group);

            var read = RoundTrip(templates);

            // T0 has no components and comes first, which checks that an empty template element
            // reads back as empty without disturbing T1 after it.
            Assert.Equal(0, read.FindScreenTemplate("T0").Count);
            var copy = read.FindScreenTemplate("T1");
            var actions = copy.FindFirst<Workflow>(false).FindComponents<WorkflowAction>(false);
            Assert.Equal(3, actions.Count);
            Assert.Equal(new[] { "yes", "no" }, ((ListenWorkflowAction)actions[0]).Grammars);
            Assert.Equal("started()", ((ListenWorkflowAction)actions[0]).OnListenStarted);
            Assert.Empty(((ListenWorkflowAction)actions[1]).Grammars);
            Assert.Equal("say()", actions[2].RunScript);
            Assert.Equal("After", copy.FindFirst<HeaderComponent>(false).Value);
        }
    }
}
