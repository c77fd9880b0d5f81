/*
 * Turns the character grid of an IScreenData into an HTML fragment written through an XmlWriter: a
 * pre element wrapping span#nativeMode, with one inline-styled span per run of identical text
 * attributes. Render walks rows and columns, holding plain text in a StringBuilder and flushing it
 * with WriteString before any raw markup, so text and tags stay in screen order. The helpers for
 * characters, cursor, attributes and key-text outlines all share that buffer and writer.
 * Double-wide and double-height cells are folded into classed spans, the cursor cell gets its own
 * span with its colors stored in data- attributes, and the ScreenHelper receives background
 * samples along the way.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dorvoza.Screen;
using Dorvoza.Text;
using Dorvoza.ComponentModel;
using ScreenCompiler.src.parser;

namespace Dorvoza.Render
{
    /// <summary>
    /// This call is designed to parse a screen into native HTML and XML.
    /// It will render the cursor in the right place and render the fields as html elements.
    /// A SAX parser should be able to read the XML produced by this class.
    /// </summary>
    public class NativeModeScreenRenderer
    {
        /// <summary>
        /// Receives background color samples and is reset at the start of each Render.
        /// </summary>
        private ScreenHelper screenHelper;

        /// <summary>
        /// The screenhelper collects samples of the background colors of each line of text
        /// while the screen is rendered.
        /// </summary>
        /// <param name="screenHelper">screenHelper - receives the background color samples</param>
        public NativeModeScreenRenderer(ScreenHelper screenHelper)
        {
            this.screenHelper = screenHelper;
        }

        /// <summary>
        /// Writes one fragment per call and flushes the writer at the end. keyTextLocations is used
        /// only when outlineOptions is true.
        /// </summary>
        public void Render(IScreenData screenData, IComponent component, ListComponentContainer themeTemplate, Stream outStream, bool outlineOptions = false, List<ScreenLocation> keyTextLocations = null, List<ScreenLocation> cursorZoneLocations = null)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance lets the output be a piece of HTML rather than a whole XML
            // document, and no declaration is written.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.UTF8;

            XmlWriter xmlWriter = XmlWriter.Create(outStream, settings);

            xmlWriter.WriteStartElement("pre");

            var cursorRow = screenData.CursorRow;
            var cursorCol = screenData.CursorColumn;
            // Index of the next keyTextLocations entry to outline; only EndOutlineKeyText advances
            // it.
            var location = 0;

            // Pending text, flushed through WriteString, which escapes it, whenever markup has to
            // be written.
            StringBuilder builder = new StringBuilder();

            // Attribute of the previous cell, compared with each new cell to decide whether a new
            // style span is needed.
            TextAttribute attribute = TextAttribute.None;

            xmlWriter.WriteStartElement("span");
            xmlWriter.WriteAttributeString("id", "nativeMode");
            xmlWriter.WriteAttributeString("class", "NativeMode");

            // True until the first cell is rendered, so that RenderAttribute opens the first style
            // span without closing a previous one.
            var firstRun = true;

            this.screenHelper.Reset();

            for (var r = 0; r < screenData.ScreenRows; r++)
            {
                bool isDoubleWide = false;

                for (var col = 0; col < screenData.ScreenColumns; col++)
                {
                    // Samples the attribute at every 20th column, e.g. columns 0, 20, 40 and 60 on
                    // an 80-column screen. The sample is taken before any cell is skipped.
                    if (col % 20 == 0)
                    {
                        this.screenHelper.AddBackgroundColorSample(screenData.AttributeAt(r, col));
                    }
                   
                    var c = screenData.CharAt(r, col);

                    // The right half of a double-wide character has no glyph of its own and is
                    // skipped when ScriptCharsAt reports 1 for it.
                    if (c == TextCharacter.DoubleWideEndCharacter && screenData.ScriptCharsAt(r, col) == 1)
                        continue;

                    TextAttribute currentAttr = screenData.AttributeAt(r, col);

                    NativeModeScreenRenderer.RenderAttribute(currentAttr, attribute, builder, xmlWriter, firstRun);

                    attribute = currentAttr;

                    // detect if the character is a wide character
                    var isDoubleWideCharacter = false;

                    // A character above 255 followed by the double-wide end marker occupies two
                    // cells and is drawn in one DWide span.
                    if (c > 255 && col + 1 < screenData.ScreenColumns)
                        isDoubleWideCharacter = (screenData.CharAt(r, col + 1) == TextCharacter.DoubleWideEndCharacter);

                    var isDoubleWideSingleLine = false;

                    if (c >= ' ' && col + 1 < screenData.ScreenColumns)
                    {
                        isDoubleWideSingleLine = (screenData.CharAt(r, col + 1) == TextCharacter.DoubleWideSingleLineEnd);

                        // When the next cell is DoubleWideTopLineEnd, the character lies on a
                        // double-height top line. isDoubleWide stops the char-dwide-dhigh span
                        // from being opened again for later cells of the row.
                        if ((screenData.CharAt(r, col + 1) == TextCharacter.DoubleWideTopLineEnd))
                        {
                            // the rest of the row is wrapped in a span with class "char-dwide-dhigh",
                            // which is closed at the end of the row.
                            if (isDoubleWide == false)
                            {
                                xmlWriter.WriteString(builder.ToString());
                                builder.Clear();
                                xmlWriter.WriteStartElement("span");
                                xmlWriter.WriteAttributeString("class", "char-dwide-dhigh");
                            }

                            isDoubleWide = true;
                        }
                        else if ((screenData.CharAt(r, col + 1) == TextCharacter.DoubleWideBottomLineEnd))
                        {
                            // When the next cell is DoubleWideBottomLineEnd, the column loop ends
                            // and the rest of this row is not rendered; the newline below is still
                            // added.
                            break;
                        }
                    }
                    else if (c == TextCharacter.DoubleWideTopLineEnd)
                        continue;

                    // The outline span opens before the cell's character and closes after it, so
                    // an outline that starts and ends on one cell wraps that single character.
                    if (outlineOptions)
                        NativeModeScreenRenderer.BeginOutlineKeyText(xmlWriter, builder, location, keyTextLocations, r, col,
                            screenData.ScreenColumns);

                    // The cursor is also drawn when it sits on the right half of a double-wide
                    // character, because that half is not rendered on its own.
                    if ((cursorRow == r && cursorCol == col) ||
                        (isDoubleWideCharacter && cursorRow == r && cursorCol == col + 1))
                    {
                        NativeModeScreenRenderer.RenderCursor(
                            screenData,
                            currentAttr,
                            builder,
                            r,
                            col,
                            xmlWriter,
                            isDoubleWideCharacter, isDoubleWideSingleLine);
                    }
                    else
                    {
                        NativeModeScreenRenderer.RenderCharacter(
                            screenData,
                            currentAttr,
                            builder,
                            r,
                            col,
                            xmlWriter,
                            isDoubleWideCharacter, isDoubleWideSingleLine);
                    }

                    if (outlineOptions)
                        NativeModeScreenRenderer.EndOutlineKeyText(xmlWriter, builder, ref location, keyTextLocations, r, col,
                            screenData.ScreenColumns);

                    firstRun = false;
                }

                // Flushes the row's text and closes the char-dwide-dhigh span opened for this row,
                // so the span never crosses a line break.
                if (isDoubleWide == true)
                {
                    xmlWriter.WriteString(builder.ToString());

                    builder.Clear();

                    xmlWriter.WriteEndElement();
                }

                // The row separator goes into the text buffer, so it falls inside the current
                // style span.
                builder.Append("\n");
            }

            xmlWriter.WriteString(builder.ToString());

            // The last style span was opened with WriteRaw, which XmlWriter does not track, so it
            // is closed raw too. The two WriteEndElement calls then close span#nativeMode and pre.
            xmlWriter.WriteRaw("<!-- Final RenderColor close --></span>");
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
        }

        /// <summary>
        /// Appends one cell to the text buffer. For a double-wide cell it instead flushes the
        /// buffer and writes the glyph in its own raw span followed by padding spaces. A cell
        /// counts as hidden when its foreground and background colors are equal or its attribute is
        /// Hidden, and then a space replaces the glyph so the layout keeps its width.
        /// </summary>
        private static void RenderCharacter(IScreenData screenData,
            TextAttribute attribute,
            StringBuilder wholeScreen,
            int row,
            int col,
            XmlWriter xmlWriter, bool isDoubleWideCharacter, bool isDoubleWideSingleLine)
        {
            var isHiddenField = "";

            if (attribute.BackgroundRGBColor == attribute.ForegroundRGBColor ||
                screenData.AttributeAt(row, col).Hidden)
            {
                isHiddenField = " ";
            }

            if (isDoubleWideCharacter || isDoubleWideSingleLine)
            {
                xmlWriter.WriteString(wholeScreen.ToString());
                wholeScreen.Clear();

                if (isDoubleWideCharacter)
                {
                    xmlWriter.WriteRaw("<span class='DWide'>");
                }
                else if (isDoubleWideSingleLine)
                {
                    xmlWriter.WriteRaw("<span class='char-dwide-single-line'>");
                }

                if (isHiddenField == "")
                {
                    xmlWriter.WriteString(screenData.CharAt(row, col).ToString());
                }
                else
                {
                    xmlWriter.WriteString(isHiddenField);
                }

                xmlWriter.WriteRaw("</span>");

                if (isDoubleWideSingleLine)
                {
                    // there will be an extra single space character off to the right of the fat character
                    xmlWriter.WriteRaw(" ");
                }
                else
                {
                    // there will be extra space off to the right of the fat character
                    // these will take the attribute of the wide character
                    xmlWriter.WriteRaw("  ");
                }
            }
            else
            {
                if (isHiddenField == "")
                {
                    ScreenDataHelpers.Append(wholeScreen, screenData, row, col, true);
                }
                else
                {
                    wholeScreen.Append(isHiddenField);
                }
            }
        }

        /// <summary>
        /// Opens the outline span only when the current cell is at distance 0 from the entry at
        /// index location. Only that one entry is checked, so entries are consumed in list order.
        /// </summary>
        private static void BeginOutlineKeyText(XmlWriter xmlWriter, StringBuilder wholeScreen, int location, List<ScreenLocation> keyTextLocations, int row, int col, int maxCols)
        {
            if (keyTextLocations != null &&
                location < keyTextLocations.Count &&
                keyTextLocations[location].DistanceFromPosition(row, col, maxCols) == 0)
            {
                xmlWriter.WriteString(wholeScreen.ToString());
                wholeScreen.Clear();

                // The span id carries the list index, e.g. KeyText0 for the first outlined
                // location.
                xmlWriter.WriteRaw($"<span id=\"KeyText{location}\" class=\"KeyTextOutline\">");
            }
        }

        /// <summary>
        /// Closes the outline on the cell whose distance equals Length - 1, the last cell of the
        /// location (e.g. distance 4 for a length of 5), and moves location on to the next entry.
        /// </summary>
        private static void EndOutlineKeyText(XmlWriter xmlWriter, StringBuilder wholeScreen, ref int location, List<ScreenLocation> keyTextLocations, int row, int col, int maxCols)
        {
            if (keyTextLocations != null && location < keyTextLocations.Count)
            {
                var dist = keyTextLocations[location].DistanceFromPosition(row, col, maxCols);

                var length = keyTextLocations[location].Length(maxCols);

                if (dist == length - 1)
                {
                    xmlWriter.WriteString(wholeScreen.ToString());
                    wholeScreen.Clear();

                    xmlWriter.WriteRaw($"</span>");

                    location++;
                }
            }
        }

        /// <summary>
        /// Wraps one cell in a span with id cursor, drawn in black or bright white to contrast with
        /// the cell's effective background.
        /// </summary>
        private static void RenderCursor(IScreenData screenData,
           TextAttribute attribute,
           StringBuilder wholeScreen, 
           int row,
           int col,
           XmlWriter xmlWriter,
           bool isDoubleWideCharacter, bool isDoubleWideSingleLine)
        {
            String colorOfCursor, backgroundOfCursor;

            var foreground = attribute.ForegroundRGBColor;
            var background = attribute.BackgroundRGBColor;

            // Inverted cells display their colors swapped, so the swap comes before the contrast
            // is chosen.
            if (screenData.AttributeAt(row, col).Inverted)
            {
                var tmp = foreground;
                foreground = background;
                background = tmp;
            }

            // A gray level below 128 means a dark background, which gets black text on a bright
            // white block; lighter backgrounds get the reverse.
            if (CharacterColor.CharacterColorGrayLevel(background) < 128)
            {
                colorOfCursor = CharacterColor.CharacterColorToHTMLColor(CharacterColor.RGB_Black);
                backgroundOfCursor = CharacterColor.CharacterColorToHTMLColor(CharacterColor.RGB_BrightWhite);
            }
            else
            {
                colorOfCursor = CharacterColor.CharacterColorToHTMLColor(CharacterColor.RGB_BrightWhite);
                backgroundOfCursor = CharacterColor.CharacterColorToHTMLColor(CharacterColor.RGB_Black);
            }

            xmlWriter.WriteString(wholeScreen.ToString());
            wholeScreen.Clear();

            // The normal colors, mapped through the theme reader when one exists, are stored next
            // to the cursor colors in data- attributes, so both pairs appear in the markup.
            var unmanagedForeground = CharacterColor.CharacterColorToHTMLColor(foreground);
            var unmanagedBackground = CharacterColor.CharacterColorToHTMLColor(background);

            var nativeModeStyleReader = NativeThemeStyleReader.GetInstance;

            if (nativeModeStyleReader != null)
            {
                unmanagedForeground = nativeModeStyleReader.GetCustomForegroundColor(unmanagedForeground);
                unmanagedBackground = nativeModeStyleReader.GetCustomBackgroundColor(unmanagedBackground);
            };

            var cursorMarkup = String.Format("<span id='cursor' " +
                "style='background-color: " + backgroundOfCursor + "; color: " + colorOfCursor + ";' " +
                "data-cursor-background='" + backgroundOfCursor + "' " +
                "data-cursor-color='" + colorOfCursor + "' " +
                "data-normal-background='" + unmanagedBackground + "' " +
                "data-normal-color='" + unmanagedForeground + "' " +
                "data-cursor-on='on' " +
                ">",
                new String[0]);

            xmlWriter.WriteRaw(cursorMarkup);

            // RenderCharacter may write into the buffer or straight to the writer. The flush after
            // it puts any buffered glyph inside the cursor span.
            NativeModeScreenRenderer.RenderCharacter(screenData, attribute, wholeScreen, row, col, xmlWriter, isDoubleWideCharacter, isDoubleWideSingleLine);

            xmlWriter.WriteString(wholeScreen.ToString());
            wholeScreen.Clear();

            xmlWriter.WriteRaw("</span>");
        }

        /// <summary>
        /// attribute is the new cell's attribute and previousAttribute the previous one; on the
        /// first cell nothing is open yet, so no close is written.
        /// </summary>
        private static void RenderAttribute(TextAttribute attribute, TextAttribute previousAttribute, StringBuilder wholeScreen, XmlWriter xmlWriter, bool firstRun)
        {
            // Consecutive cells with an equal attribute share one span, so markup is written only
            // when the attribute changes.
            if (attribute == previousAttribute && !firstRun)
            {
                return;
            }

            if (!firstRun)
            {
                // Pending text belongs to the old span, so it is written before that span is
                // closed.
                xmlWriter.WriteString(wholeScreen.ToString());
                xmlWriter.WriteRaw("</span>");

                wholeScreen.Clear();
            }
            
            // Builds the inline style. E.g. an underlined, bold, inverted cell with a theme font
            // size of 12 yields text-decoration: underline;font-weight: bold;font-size: 12pt;
            // followed by background-color set to the foreground color and color set to the
            // background color.
            StringBuilder outputString = new StringBuilder();

            if (attribute.Underlined)
            {
                outputString.Append("text-decoration: underline;");
            }

            if (attribute.Bold)
            {
                outputString.Append("font-weight: bold;");
            }

            var foreground = CharacterColor.CharacterColorToHTMLColor(attribute.ForegroundRGBColor);
            var background = CharacterColor.CharacterColorToHTMLColor(attribute.BackgroundRGBColor);

            var nativeModeStyleReader = NativeThemeStyleReader.GetInstance;

            if (nativeModeStyleReader != null)
            {
                foreground = nativeModeStyleReader.GetCustomForegroundColor(foreground);
                background = nativeModeStyleReader.GetCustomBackgroundColor(background);
                outputString.Append("font-size: " + nativeModeStyleReader.FontSize + "pt;");
            }

            // Inverted cells swap the two colors in the style, after any theme mapping.
            if (attribute.Inverted)
            {
                outputString.Append("background-color: " + foreground + "; color: " + background + ";");
            }
            else
            {
                outputString.Append("background-color: " + background + "; color: " + foreground + ";");
            }

            // Opened raw, and closed raw either by the next attribute change or by Render's final
            // close.
            xmlWriter.WriteRaw($"<span style=\"{outputString}\">");
        }
    }
}
