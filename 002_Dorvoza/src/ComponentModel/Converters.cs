/*
 * Static factory methods that turn an existing screen component into another kind: header, image,
 * text, data value, field, menu item, button, shortcut or message. Each factory places the new
 * component at the original's row and column and fills its value, copy value, label or click
 * command from the original. GetValue, GetCopyValue and GetCommandValue read the screen through a
 * ScreenReader that each call builds from the given screen data. Copy values are either the
 * component's 1-based screen location or a copy value the original already stores. IsMenuItem and
 * FindLocation read the rest of the row to spot numbered menu text and skip past its number.
 */
using System.Text;
using System.Text.RegularExpressions;
using Dorvoza.Screen;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Builds new component kinds from an existing component, carrying over screen position, Id,
    /// Style and StyleClass.
    /// </summary>
    public class Converters
    {
        private const string DEFAULT_IMAGE_URL_START = "res://velocity/resources/{component:";
        private const string DEFAULT_IMAGE_URL_END = "}.jpg";
       
        public static IComponent CreateHeader(IComponent original, IScreenData screenData)
        {
            HeaderComponent header = new HeaderComponent(original.ScreenRow, original.ScreenCol);
            // GetValue returns null when the original does not implement IDisplayValue, so the
            // header's Value can be null.
            header.Value = GetValue(original, new ScreenReader(screenData));
            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                header.Id = ihtml.Id;
                header.Style = ihtml.Style;
                header.StyleClass = ihtml.StyleClass;
            }
            return header;
        }

        public static IComponent CreateImage(IComponent original, IScreenData screenData)
        {
            ImageComponent image = new ImageComponent(original.ScreenRow, original.ScreenCol);
            // The copy value is the original's stored copy value when it has one, otherwise its
            // screen location (see GetCopyValue).
            image.CopyValue = GetCopyValue(original, new ScreenReader(screenData));
            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                // A ButtonComponent original keeps its own image Source instead of the Id-based
                // default.
                ButtonComponent button = original as ButtonComponent;
                if (button != null)
                {
                    image.Source = button.Source;
                }
                else
                {
                    // Components without their own image get a resource URL built from their Id.
                    image.Source = DEFAULT_IMAGE_URL_START + ihtml.Id + DEFAULT_IMAGE_URL_END;
                }
                image.Id = ihtml.Id;
                image.Style = ihtml.Style;
                image.StyleClass = ihtml.StyleClass;
            }
            else
            {
                // Components that carry no Id fall back to a fixed placeholder image.
                image.Source = "res://velocity/resources/{component:Unknown}.jpg";
            }
            return image;
        }

        public static IComponent CreateText(IComponent original, IScreenData screenData)
        {
            TextComponent text = new TextComponent(original.ScreenRow, original.ScreenCol);
            // Unlike CreateDataValue below, this fills Value with the display text rather than
            // CopyValue with a location.
            text.Value = GetValue(original, new ScreenReader(screenData));

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                text.Id = ihtml.Id;
                text.Style = ihtml.Style;
                text.StyleClass = ihtml.StyleClass;
            }
            return text;
        }

        public static IComponent CreateDataValue(IComponent original, IScreenData screenData)
        {
            TextComponent text = new TextComponent(original.ScreenRow, original.ScreenCol);
            // Same result type as CreateText, but the copy value is set instead of the display
            // text.
            text.CopyValue = GetCopyValue(original, new ScreenReader(screenData));

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                text.Id = ihtml.Id;
                text.Style = ihtml.Style;
                text.StyleClass = ihtml.StyleClass;
            }
            return text;
        }
        public static IComponent CreateField(IComponent original, IScreenData screenData)
        {
            FieldComponent fieldComp = new FieldComponent(original.ScreenRow, original.ScreenCol);
            // A FieldComponent original hands over its stored CopyValue unchanged; other kinds
            // usually give a location string.
            fieldComp.CopyValue = GetCopyValue(original, new ScreenReader(screenData));

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                fieldComp.Id = ihtml.Id;
                fieldComp.Style = ihtml.Style;
                fieldComp.StyleClass = ihtml.StyleClass;
            }
            return fieldComp;
        }

        public static IComponent CreateMenuItem(IComponent original, IScreenData screenData)
        {
            var screendr = new ScreenReader(screenData);

            MenuItemComponent lmiComponent = new MenuItemComponent(original.ScreenRow, original.ScreenCol);
            // The label is the original's display text, or null when the original has none.
            lmiComponent.Label = Converters.GetValue(original, screendr);
            // The menu value is the run of digits starting at the component's screen column.
            lmiComponent.Value = Converters.GetMenuItemValue(original.ScreenRow, original.ScreenCol, screendr.ScreenData);

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                lmiComponent.Id = ihtml.Id;
                lmiComponent.Style = ihtml.Style;
                lmiComponent.StyleClass = ihtml.StyleClass;
            }

            return lmiComponent;
        }

        public static IComponent CreateButton(IComponent original, IScreenData screenData)
        {
            var screendr = new ScreenReader(screenData);
            string label = GetValue(original, screendr);
            // The click command comes from GetCommandValue: a menu item's Value, a button's
            // OnClick, a shortcut's Key, or otherwise the leading digits on screen, so "12. Exit"
            // gives "12".
            string onclick = GetCommandValue(original, screendr.ScreenData);
            ButtonComponent buttonComponent = new ButtonComponent(original.ScreenRow, original.ScreenCol, label, onclick, InputComponent.InputType.BUTTON);

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                // Only an ImageComponent passes its source on; other tags get the Id-based default
                // URL.
                ImageComponent image = original as ImageComponent;
                if (image != null)
                {
                    buttonComponent.Source = image.Source;
                }
                else
                {
                    buttonComponent.Source = DEFAULT_IMAGE_URL_START + ihtml.Id + DEFAULT_IMAGE_URL_END;
                }
                buttonComponent.Id = ihtml.Id;
                buttonComponent.Style = ihtml.Style;
                buttonComponent.StyleClass = ihtml.StyleClass;
            }
            return buttonComponent;
        }

        public static IComponent CreateShortcut(IComponent original, IScreenData screenData)
        {
            var screendr = new ScreenReader(screenData);
            ShortcutComponent shortcutComponent = new ShortcutComponent(original.ScreenRow, original.ScreenCol);
            // Only the label is set here; Id and style are not copied for shortcuts.
            shortcutComponent.Label = Converters.GetValue(original, screendr);

            return shortcutComponent;
        }

        public static IComponent CreateMessage(IComponent original, IScreenData screenData)
        {
            MessageComponent message = new MessageComponent(original.ScreenRow, original.ScreenCol);
            message.CopyValue = GetCopyValue(original, new ScreenReader(screenData));

            if (original is IHtmlTag)
            {
                IHtmlTag ihtml = original as IHtmlTag;
                message.Id = ihtml.Id;
                message.Style = ihtml.Style;
                message.StyleClass = ihtml.StyleClass;
            }

            return message;
        }
        /// <summary>
        /// Delegates to IDisplayValue.GetDisplayValue with the given reader; any other component
        /// yields null.
        /// </summary>
        private static string GetValue(IComponent original, ScreenReader screenReader)
        {
            if (original is IDisplayValue)
            {
                return (original as IDisplayValue).GetDisplayValue(screenReader);
            }
            return null;
        }

        /// <summary>
        /// The location is 1-based, with row and column plus one. For menu items it starts at the
        /// first character that is not a digit, punctuation or whitespace, which skips the item
        /// number. strValue must be non-null, otherwise Length throws.
        /// </summary>
        private static string GetCopyValue(IComponent original, ScreenReader screenReader)
        {
            string strValue = GetValue(original, screenReader);
            ScreenLocation location;
            if (IsMenuItem(original.ScreenRow, original.ScreenCol, screenReader.ScreenData))
            {
                // For a numbered menu line the location skips the number and punctuation, so it
                // points at the item text itself.
                location = FindLocation(original.ScreenRow, original.ScreenCol, strValue.Length, screenReader.ScreenData);
            }
            else
            {
                // Non-menu text uses the component's own position made 1-based: row 3, column 10
                // with value "Total" gives ScreenLocation(4, 11, 5).
                location = new ScreenLocation(original.ScreenRow + 1, original.ScreenCol + 1, strValue.Length);
            }

            // The type checks run in order and the first match decides; a component of none of
            // these types returns null.
            if (original is HeaderComponent)
            {
                return location.ToString();
            }
            else if (original is TextComponent)
            {
                TextComponent tc = original as TextComponent;
                // A text component returns its stored CopyValue when it has one, and falls back to
                // the computed location when it is null or empty.
                if (string.IsNullOrEmpty(tc.CopyValue))
                {
                    return location.ToString();
                }
                return tc.CopyValue;
            }
            else if (original is FieldComponent)
            {
                // Fields always return their stored CopyValue, even when it is empty.
                return (original as FieldComponent).CopyValue;
            }
            else if (original is MenuItemComponent)
            {
                return location.ToString();
            }
            else if (original is ImageComponent)
            {
                ImageComponent ic = original as ImageComponent;
                if (string.IsNullOrEmpty(ic.CopyValue))
                {
                    return location.ToString();
                }
                return ic.CopyValue;
            }
            else if (original is ShortcutComponent)
            {
                return location.ToString();
            }
            else if (original is MessageComponent)
            {
                // As with fields, a message has no fallback to the location, so an empty stored
                // CopyValue is returned as is.
                return (original as MessageComponent).CopyValue;
            }
            else if (original is ButtonComponent)
            {
                return location.ToString();
            }
            return null;
        }

        /// <summary>
        /// Gives the command a click sends: the value a component already carries for menu items,
        /// buttons and shortcuts, and otherwise the digits read from the screen at the component's
        /// position.
        /// </summary>
        private static string GetCommandValue(IComponent original, IScreenData screenData)
        {
            if (original is HeaderComponent)
            {
                // Headers, images, text, fields and any unlisted type all read the leading digits
                // at their position, which is empty when the first character is not a digit.
                return GetMenuItemValue(original.ScreenRow, original.ScreenCol, screenData);
            }
            else if (original is ImageComponent)
            {
                return GetMenuItemValue(original.ScreenRow, original.ScreenCol, screenData);
            }
            else if (original is TextComponent)
            {
                return GetMenuItemValue(original.ScreenRow, original.ScreenCol, screenData);
            }
            else if (original is FieldComponent)
            {
                return GetMenuItemValue(original.ScreenRow, original.ScreenCol, screenData);
            }
            else if (original is MenuItemComponent)
            {
                //If we are providing a CommandValue then this class is for 
                //mimicking backwards compatibility for the Page.GetCommandValue(row, col) when a clickable object
                //is not a menu item.
                return (original as MenuItemComponent).Value;
            }
            else if (original is ButtonComponent)
            {
                return (original as ButtonComponent).OnClick;
            }
            else if (original is ShortcutComponent)
            {
                return (original as ShortcutComponent).Key;
            }
            else
            {
                return GetMenuItemValue(original.ScreenRow, original.ScreenCol, screenData);
            }
        }

        /// <summary>
        /// Returns the column of the first character that is not a digit, punctuation or
        /// whitespace, for example "12. Exit" at column 5 gives column 9 (1-based). Falls back to
        /// the start column when none is found.
        /// </summary>
        private static ScreenLocation FindLocation(int startRow, int startColumn, int length, IScreenData screenData)
        {
            // The scan covers only the component's row, from its column to the last column; the
            // length is passed through unchanged.
            for (var n = startColumn; n < screenData.ScreenColumns; ++n)
            {
                char nextChar = screenData.CharAt(startRow, n);
                if (char.IsDigit(nextChar) == false && char.IsPunctuation(nextChar) == false&& char.IsWhiteSpace(nextChar) == false)
                {
                    // Both row and column are made 1-based to match the locations GetCopyValue
                    // builds.
                    return new ScreenLocation(startRow + 1, n + 1, length);
                }
            }
            return new ScreenLocation(startRow + 1, startColumn + 1, length);
        }

        /// <summary>
        /// Collects consecutive digits from the start column and stops at the first non-digit. It
        /// returns an empty string when the first character is not a digit.
        /// </summary>
        private static string GetMenuItemValue(int startRow, int startColumn, IScreenData screenData)
        {
            // Example: "12. Exit" starting at column 5 gives "12", and reading stops at the ".".
            var digits = new StringBuilder();
            for (var n = startColumn; n < screenData.ScreenColumns; ++n)
            {
                // The check is on the raw character at this cell; the character itself is added
                // through ScreenDataHelpers.Append.
                if (char.IsDigit(screenData.CharAt(startRow, n)) == false)
                {
                    break;
                }
                ScreenDataHelpers.Append(digits, screenData, startRow, n, false);
            }
            return digits.ToString();
        }

        /// <summary>
        /// Decides whether the row text from the component's column to the end looks like a
        /// numbered menu entry.
        /// </summary>
        private static bool IsMenuItem(int startRow, int startColumn, IScreenData screenData)
        {
            // Matches text like "12. Open file": digits, optional punctuation, whitespace, then
            // words.
            var regex = new Regex(@"[\p{Nd}]+[\p{P}]?\s+[\p{L}\p{Nd}\p{P}]+(\s*[\p{L}\p{Nd}\p{P}]+)*");
            var text = new StringBuilder();
            // Text is collected up to the end of the row unless a NUL cell comes first.
            for (var n = startColumn; n < screenData.ScreenColumns; ++n)
            {
                // Reading stops at a NUL cell, which ends the screen text on that row.
                if (screenData.CharAt(startRow, n) == 0)
                {
                    break;
                }
                ScreenDataHelpers.Append(text, screenData, startRow, n, false);
            }
            // Trailing whitespace is trimmed before matching.
            return regex.IsMatch(text.ToString().TrimEnd());
        }
    }
}
