using System.Collections.Generic;
using System.Linq;
using Dorvoza.ComponentModel;
using Dorvoza.Parser;
using Dorvoza.Parser.ExprTree;
using Dorvoza.Screen;

namespace Dorvoza.ComponentBuilder
{
    /// <summary>
    /// Predicts the modern screen of a host screen that no template matches. The scanner reads the
    /// screen into tokens and the recognizers tell its kind. Then, each from tokens that no earlier
    /// step has taken: messages (on a message screen), menu items (on a menu screen), buttons for
    /// shortcuts such as "F3=Exit", fields, a header from the top line of text when it stands above
    /// the rest, and labels with the data values that follow their colon. Every component is built
    /// with the Converters from a text component that points at its screen text.
    /// </summary>
    public class ScreenBuilder
    {
        /// <summary>
        /// Blanks that part two pieces of text on a row.
        /// </summary>
        private const int ColumnGap = 2;

        private static readonly Symbol[] Decoration =
        {
            Symbol.EOL, Symbol.EOF, Symbol.MESSAGE_BOX, Symbol.MESSAGE_ASCII, Symbol.MESSAGE_HEADER, Symbol.BOX_DRAWING, Symbol.CONTROL
        };

        public Root BuildComponents(IScreenData screenData, PredictiveConfig predictiveConfig, ScannerParams scannerParams,
            IEnumerable<IComponent> scriptComponents = null)
        {
            var root = new Root();
            // The script's components go in first, so a predicted one at the same place follows.
            foreach (var component in scriptComponents ?? Enumerable.Empty<IComponent>())
            {
                root.SmartAdd(component);
            }
            if (predictiveConfig.SkipPredict)
            {
                return root;
            }

            var tokens = new TokenStream();
            tokens.Read(new Scanner(screenData, scannerParams));
            var screenType = ScreenRecognizer.Recognize(tokens);

            var predicted = new List<IComponent>();
            if (predictiveConfig.PredictMessages && screenType == ScreenType.Message)
            {
                predicted.AddRange(PredictMessages(tokens, screenData));
            }
            if (predictiveConfig.PredictMenus && screenType == ScreenType.Menu)
            {
                predicted.AddRange(PredictMenuItems(tokens, screenData));
            }
            if (predictiveConfig.PredictButtons)
            {
                predicted.AddRange(PredictButtons(tokens, screenData));
            }
            predicted.AddRange(PredictFields(tokens, screenData));

            var texts = Runs(tokens).ToList();
            if (predictiveConfig.PredictHeaders && texts.Count > 0
                && (predicted.Count == 0 || texts[0].LeftScreenRow < predicted.Min(c => c.ScreenRow)))
            {
                predicted.Add(Converters.CreateHeader(Original(texts[0], "header"), screenData));
                texts.RemoveAt(0);
            }
            foreach (var run in texts)
            {
                predicted.AddRange(PredictText(run, screenData));
            }

            foreach (var component in predicted)
            {
                root.SmartAdd(component);
            }
            return root;
        }

        /// <summary>
        /// A message for each piece of text on a framed row. The frames are taken too, and the
        /// words Error and Warning anywhere on those rows set the type.
        /// </summary>
        private static IEnumerable<IComponent> PredictMessages(TokenStream tokens, IScreenData screenData)
        {
            var framedRows = tokens.Where(t => IsFrame(t) && !t.IsMarked()).Select(t => t.StartRow).Distinct().ToList();
            var rowTokens = tokens.Where(t => framedRows.Contains(t.StartRow)).ToList();
            var words = rowTokens.Select(t => (t.GetImage() ?? "").ToUpperInvariant()).ToList();
            var type = words.Contains("ERROR") ? MessageComponent.MsgType.Error
                : words.Contains("WARNING") ? MessageComponent.MsgType.Warning : MessageComponent.MsgType.Information;

            var messages = new List<IComponent>();
            foreach (var run in Runs(rowTokens))
            {
                var message = (MessageComponent)Converters.CreateMessage(Original(run, "message"), screenData);
                message.Type = type;
                messages.Add(message);
            }
            rowTokens.ForEach(t => t.Mark());
            return messages;
        }

        /// <summary>
        /// "1. Receiving", "12. Exit" or "a) Pick": the item's value is its number or letter.
        /// </summary>
        private static IEnumerable<IComponent> PredictMenuItems(TokenStream tokens, IScreenData screenData)
        {
            var item = new SelectChoice(NumberedItem(Symbol.DOT, @"^\d\d?$"), NumberedItem(Symbol.RIGHT_PAREN, @"^\w$"));
            var items = new List<IComponent>();
            foreach (var match in new StreamMatcher().Match(tokens, item))
            {
                var run = Runs(match.Distinct().OrderBy(t => t.Position)).FirstOrDefault();
                if (run == null || run.Any(t => t.IsMarked()))
                {
                    continue;
                }
                var menuItem = (MenuItemComponent)Converters.CreateMenuItem(Original(run, "menu"), screenData);
                if (string.IsNullOrEmpty(menuItem.Value))
                {
                    menuItem.Value = run[0].GetImage();
                }
                items.Add(menuItem);
                run.ForEach(t => t.Mark());
            }
            return items;
        }

        private static INode NumberedItem(Symbol symbol, string number)
        {
            return new SymbolNode(symbol) { Left = new RegexNode(number), Right = new RepeatMatch(new RegexNode(@"\w")) };
        }

        /// <summary>
        /// "F3=Exit" gives the button "Exit", which sends {F3}.
        /// </summary>
        private static IEnumerable<IComponent> PredictButtons(TokenStream tokens, IScreenData screenData)
        {
            var buttons = new List<IComponent>();
            foreach (var token in tokens.Where(t => t.GetSymbol() == Symbol.SHORTCUT && !t.IsMarked()))
            {
                var parts = token.GetImage().Split(new[] { '=', '-' }, 2);
                var shortcut = new ShortcutComponent(token.StartRow, token.StartCol)
                {
                    Key = "{" + parts[0].Trim().ToUpperInvariant() + "}",
                    Label = parts[1].Trim()
                };
                var button = (ButtonComponent)Converters.CreateButton(shortcut, screenData);
                button.Id = Id("button", token.StartRow, token.StartCol);
                buttons.Add(button);
                token.Mark();
            }
            return buttons;
        }

        private static IEnumerable<IComponent> PredictFields(TokenStream tokens, IScreenData screenData)
        {
            var fields = new List<IComponent>();
            foreach (var token in tokens.Where(t => t.GetSymbol() == Symbol.FIELD && !t.IsMarked()))
            {
                var field = (FieldComponent)Converters.CreateField(Original(new TokenCollection(new[] { token }), "input"), screenData);
                field.MaxLength = token.GetSize().ToString();
                fields.Add(field);
                token.Mark();
            }
            return fields;
        }

        /// <summary>
        /// Text followed by a colon and more text is a label and a data value; other text is a
        /// label.
        /// </summary>
        private static IEnumerable<IComponent> PredictText(TokenCollection run, IScreenData screenData)
        {
            int colon = run.FindIndex(t => t.GetSymbol() == Symbol.COLON);
            if (colon < 0 || colon == run.Count - 1)
            {
                return new[] { Converters.CreateText(Original(run, "label"), screenData) };
            }
            return new[]
            {
                Converters.CreateText(Original(new TokenCollection(run.Take(colon + 1)), "label"), screenData),
                Converters.CreateDataValue(Original(new TokenCollection(run.Skip(colon + 1)), "value"), screenData)
            };
        }

        /// <summary>
        /// The pieces of text: tokens not taken, not decoration, on one row and at most one blank
        /// apart, of which at least one holds a letter or digit.
        /// </summary>
        private static IEnumerable<TokenCollection> Runs(IEnumerable<Token> tokens)
        {
            var run = new List<Token>();
            foreach (var token in tokens)
            {
                bool free = !token.IsMarked() && !Decoration.Contains(token.GetSymbol());
                var last = run.LastOrDefault();
                if (last != null && (!free || token.StartRow != last.StartRow || token.StartCol - (last.StartCol + last.GetSize()) >= ColumnGap))
                {
                    if (HasText(run)) yield return new TokenCollection(run);
                    run = new List<Token>();
                }
                if (free)
                {
                    run.Add(token);
                }
            }
            if (HasText(run)) yield return new TokenCollection(run);
        }

        private static bool HasText(List<Token> run)
        {
            return run.Any(t => t.GetImage().Any(char.IsLetterOrDigit));
        }

        private static bool IsFrame(Token token)
        {
            return token.GetSymbol() == Symbol.MESSAGE_BOX || token.GetSymbol() == Symbol.MESSAGE_ASCII || token.GetSymbol() == Symbol.MESSAGE_HEADER;
        }

        /// <summary>
        /// The text component that the Converters build from: it reads the run's screen text.
        /// </summary>
        private static TextComponent Original(TokenCollection run, string kind)
        {
            return new TextComponent(run.LeftScreenRow, run.LeftScreenColumn)
            {
                Id = Id(kind, run.LeftScreenRow, run.LeftScreenColumn),
                CopyValue = run.CopyValue
            };
        }

        /// <summary>
        /// Like a field's "input-00020005": the kind and the 0-based row and column in hex.
        /// </summary>
        private static string Id(string kind, int row, int col)
        {
            return string.Format("{0}-{1:X4}{2:X4}", kind, row, col);
        }
    }
}
