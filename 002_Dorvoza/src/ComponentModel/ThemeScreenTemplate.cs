using System.Collections.Generic;
using System.Linq;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// The theme: a template with one component of each kind, whose styles BuildThemeCss writes as
    /// the css of that kind. Its texts are placeholders that the app replaces with localized ones.
    /// </summary>
    public static class ThemeScreenTemplate
    {
        public static ScreenTemplate CreateDefaultTheme()
        {
            return CreateTheme("#333333", "#FFFFFF");
        }

        /// <summary>
        /// Oracle SIM screens are dark text on white.
        /// </summary>
        public static ScreenTemplate CreateOracleSimDefaultTheme()
        {
            return CreateTheme("#FFFFFF", "#000000");
        }

        /// <summary>
        /// Adds to a theme read from a file each default component whose Id it lacks, so that a
        /// theme saved before a component kind was added gets that component.
        /// </summary>
        public static void EnsureThemeUpToDate(ScreenTemplate theme, bool oracleSim)
        {
            var defaults = oracleSim ? CreateOracleSimDefaultTheme() : CreateDefaultTheme();
            foreach (IHtmlTag component in defaults.ToList())
            {
                if (theme.FindComponent(component.Id) == null)
                {
                    theme.Append(component as IComponent);
                }
            }
        }

        public static LogoComponent ThemeLogoFactory(bool isSuppressed, string title)
        {
            return new LogoComponent { Id = "Logo", Title = title, IsSuppressed = isSuppressed, Style = "text-align:left;" };
        }

        /// <summary>
        /// "Footer" is the Id that ListComponentContainer.InsertAfter keeps last.
        /// </summary>
        public static FooterComponent ThemeFooterFactory()
        {
            return new FooterComponent { Id = "Footer" };
        }

        private static ScreenTemplate CreateTheme(string background, string foreground)
        {
            var color = "color:" + foreground + ";";
            var theme = new ScreenTemplate { Name = "theme", Match = "false", Id = "Theme", Style = "background-color:" + background + ";" };
            theme.Append(ThemeLogoFactory(false, "Banner"));
            theme.Append(new HeaderComponent(-1, -1) { Id = "Header", Value = "Header", Style = "text-align:center;" + color });
            theme.Append(new TextComponent(-1, -1) { Id = "DataLabel", Value = "Data Label", Style = "text-align:left;" + color });
            // The field and the data value read the first two rows of a ThemeScreenData.
            theme.Append(new FieldComponent(0, 0) { Id = "InputField", CopyValue = "[1,1:20]", MaxLength = "20", Style = "text-align:left;" });
            theme.Append(new TextComponent(1, 0) { Id = "DataValue", CopyValue = "[2,1:20]", Style = "text-align:left;" + color });
            theme.Append(new MenuItemComponent(-1, -1) { Id = "MenuItem", Label = "Menu Item", Value = "1", Style = "text-align:left;" });
            theme.Append(new ButtonComponent(-1, -1) { Id = "Button", Value = "Button", Style = "text-align:center;" });
            theme.Append(new MessageComponent(-1, -1) { Id = "ErrorMessage", Type = MessageComponent.MsgType.Error, Title = "Error", Value = "Error", Style = "text-align:left;" });
            theme.Append(new MessageComponent(-1, -1) { Id = "WarnMessage", Type = MessageComponent.MsgType.Warning, Title = "Warning", Value = "Warning", Style = "text-align:left;" });
            theme.Append(new MessageComponent(-1, -1) { Id = "InfoMessage", Type = MessageComponent.MsgType.Information, Title = "Information", Value = "Information", Style = "text-align:left;" });
            theme.Append(ThemeFooterFactory());
            return theme;
        }

        /// <summary>
        /// A blank 24 by 80 screen, with no attributes and the cursor at the top left, on which the
        /// theme preview writes sample text.
        /// </summary>
        public class ThemeScreenData : IScreenData
        {
            private readonly char[,] _text;

            public ThemeScreenData()
            {
                _text = new char[ScreenRows, ScreenColumns];
                for (int row = 0; row < ScreenRows; row++)
                {
                    for (int col = 0; col < ScreenColumns; col++)
                    {
                        _text[row, col] = ' ';
                    }
                }
            }

            /// <summary>
            /// Text past the end of the row is cut off.
            /// </summary>
            public void SetText(int row, int col, string text)
            {
                for (int i = 0; i < text.Length && col + i < ScreenColumns; i++)
                {
                    _text[row, col + i] = text[i];
                }
            }

            public string Name => "Theme";
            public IEnumerable<string> Tags => Enumerable.Empty<string>();
            public int ScreenRows => 24;
            public int ScreenColumns => 80;
            public int CursorRow => 0;
            public int CursorColumn => 0;
            public ScreenField[] ScreenFields => new ScreenField[0];

            public char CharAt(int row, int col) => _text[row, col];
            public char CharAt(int row, int col, int index) => _text[row, col];
            public int ScriptCharsAt(int row, int col) => 1;
            public TextAttribute AttributeAt(int row, int col) => TextAttribute.None;
        }
    }
}
