/*
 * Tests prediction of components from raw screen text. ScreenBuilder.BuildComponents turns a
 * screen into a component tree under a PredictiveConfig and ScannerParams, and ScreenRecognizer
 * classifies a token stream that a Scanner has read. The tests cover a menu screen, a boxed
 * message screen, switches in the config that turn off single kinds, and both sections marked by
 * the script and prebuilt components passed in.
 */
using System.Linq;
using Dorvoza.ComponentBuilder;
using Dorvoza.ComponentModel;
using Dorvoza.Parser;
using Dorvoza.Screen;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class PredictionTests
    {
        /// <summary>
        /// The screen has a centred title, two numbered items and an input line, so the header,
        /// menu and field predictors each have something to find.
        /// </summary>
        private static readonly string[] MenuScreen = { "       MAIN MENU", "", " 1. Receiving", " 2. Picking", "", " Choice: __" };

        private static TokenStream Tokens(params string[] rows)
        {
            var tokens = new TokenStream();
            tokens.Read(new Scanner(RenderTests.Screen(rows)));
            return tokens;
        }

        [Fact]
        public void MenuScreenGivesAHeaderAndItsMenuItems()
        {
            var root = new ScreenBuilder().BuildComponents(RenderTests.Screen(MenuScreen), new PredictiveConfig(), ScannerParams.MakeParams());

            Assert.Equal("MAIN MENU", root.FindFirst<HeaderComponent>(false).Value);
            var items = root.FindComponents<MenuItemComponent>(false);
            Assert.Equal(new[] { ("1. Receiving", "1"), ("2. Picking", "2") }, items.Select(i => (i.Label, i.Value)));
            Assert.Equal("Choice:", root.FindFirst<TextComponent>(false).Value);
            // The underscores of " Choice: __" start at zero-based row 5, column 9 and span 2
            // cells, which reads as [6,10:2] counting from one.
            Assert.Equal("[6,10:2]", root.FindFirst<FieldComponent>(false).CopyValue);
        }

        [Fact]
        public void RecognizersTellMessageSignOnAndMenuScreens()
        {
            // The bordered box counts as a message screen, the three labelled blanks as sign-on,
            // the numbered list as a menu, and a single plain word as the default.
            Assert.Equal(ScreenType.Message, ScreenRecognizer.Recognize(Tokens(
                "+========================+", "|         Error!         |", "|   Location not empty   |", "+========================+")));
            Assert.Equal(ScreenType.SignOn, ScreenRecognizer.Recognize(Tokens("Warehouse: ____", "User: ________", "Password: ________")));
            Assert.Equal(ScreenType.Menu, ScreenRecognizer.Recognize(Tokens(MenuScreen)));
            Assert.Equal(ScreenType.Default, ScreenRecognizer.Recognize(Tokens("Hello")));
        }

        [Fact]
        public void TurnedOffKindsAreNotPredicted()
        {
            var config = new PredictiveConfig { PredictMenus = false, PredictHeaders = false };

            var root = new ScreenBuilder().BuildComponents(RenderTests.Screen(MenuScreen), config, ScannerParams.MakeParams());

            Assert.Empty(root.FindComponents<MenuItemComponent>(false));
            Assert.Empty(root.FindComponents<HeaderComponent>(false));
            // With menus and headers off, their text still comes out as plain TextComponents, in
            // screen order.
            Assert.Equal(new[] { "MAIN MENU", "1. Receiving", "2. Picking", "Choice:" }, root.FindComponents<TextComponent>(false).Select(t => t.Value));
            // With SkipPredict set, the tree built around one prebuilt header holds just that one
            // component.
            Assert.Single(new ScreenBuilder().BuildComponents(RenderTests.Screen(MenuScreen), new PredictiveConfig { SkipPredict = true },
                ScannerParams.MakeParams(), new[] { new HeaderComponent(0, 0) }));
        }

        [Fact]
        public void SectionMarkedByTheScriptIsLeftToItsComponent()
        {
            var scannerParams = ScannerParams.MakeParams();
            // The marked location covers the title line, so the predictor leaves it to the
            // scripted header, which stays the first child while the menu items are still
            // predicted.
            scannerParams.MarkSection(new ScreenLocation(1, 1, 80));
            var scripted = new HeaderComponent(0, 7) { Id = "prebuilt_1", Value = "Main" };

            var root = new ScreenBuilder().BuildComponents(RenderTests.Screen(MenuScreen), new PredictiveConfig(), scannerParams, new[] { scripted });

            Assert.Same(scripted, root.GetComponent(0));
            Assert.Single(root.FindComponents<HeaderComponent>(false));
            Assert.Equal(2, root.FindComponents<MenuItemComponent>(false).Count);
        }

        [Fact]
        public void MessageScreenGivesTypedMessagesAndShortcutsGiveButtons()
        {
            var screen = RenderTests.Screen("+========================+", "|         Error!         |", "|   Location not empty   |",
                "+========================+", "F3=Exit  Item: 1234  10:30");

            var root = new ScreenBuilder().BuildComponents(screen, new PredictiveConfig(), ScannerParams.MakeParams());

            var messages = root.FindComponents<MessageComponent>(false);
            // In "|         Error!         |" the text starts at column 10 and is 6 long, giving
            // [2,11:6] once row 1 and column 10 are counted from one; the borders are left out.
            Assert.Equal(new[] { "[2,11:6]", "[3,5:18]" }, messages.Select(m => m.CopyValue));
            Assert.All(messages, m => Assert.Equal(MessageComponent.MsgType.Error, m.Type));
            var button = root.FindFirst<ButtonComponent>(false);
            // The F3=Exit shortcut becomes an Exit button whose OnClick sends {F3}.
            Assert.Equal(("Exit", "{F3}", "button-00040000"), (button.Value, button.OnClick, button.Id));
            // The rest of the last line splits into a label, a value copied from [5,16:4] (the
            // 1234 at zero-based column 15), and the time kept as plain text.
            Assert.Equal(new (string, string)[] { ("Item:", null), (null, "[5,16:4]"), ("10:30", null) },
                root.FindComponents<TextComponent>(false).Select(t => (t.Value, t.CopyValue)));
        }
    }
}
