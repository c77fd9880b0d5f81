/*
 * Renders the whole terminal screen as an HTML fragment: a pre holding a span with id nativeMode.
 * Inside it, every cell becomes its own span with data-row, data-col and CSS classes built from
 * the cell's text attribute. While walking the cells in row order, it opens spans around key-text
 * and cursor-zone locations and puts empty begin and end markers around a selected range. It also
 * pairs double-wide characters with a trailing space span, groups double-high rows into one span,
 * and feeds background color samples to the ScreenHelper. The writer is kept in a field for the
 * length of one Render call and closed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace Dorvoza.Render
{
    public class NativeModeRendererSpans : HtmlScreenRenderer
    {
        private const string ForegroundClassPrefix = "char-fg-";
        private const string BackgroundClassPrefix = "char-bg-";
        private const string CursorClass = "char-cursor";
        private const string BoldClass = "char-bold";
        private const string UnderlineClass = "char-underline";
        private const string InvertClass = "char-invert"; // Not used (colors inverted manually)
        private const string BlinkClass = "char-blink";
        private const string ItalicClass = "char-italic";
        private const string HiddenClass = "char-hidden"; // Not used
        private const string PasswordClass = "char-password"; // Not used
        private const string CrossoutClass = "char-crossout";
        private const string FaintClass = "char-faint";
        private const string ProtectedClass = "char-protected";
        private const string ColumnClass = "char-column";
        private const string DoubleWideClass = "char-dwide";
        private const string DoubleWideSpace = "space-dwide";
        private const string DWideSingleLineClass = "char-dwide-single-line";
        private const string DWideDHighClass = "char-dwide-dhigh";
        /// <summary>
        /// Maps color indices 0 to 15 to class suffixes. A foreground index of 2 gives char-fg-grn,
        /// and an index of 16 or more adds no color class.
        /// </summary>
        internal static readonly List<string> colorList = new List<string> {
            "blk", "red", "grn", "yel",
            "blu", "mag", "cya", "whi",
            "bblk", "bred", "bgrn", "byel",
            "bblu", "bmag", "bcya", "bwhi" };

        // OUTLINE COMPONENT
        public const string KeyTextPrefix = "KeyText";
        public const string CursorZonePrefix = "CursorZone";
        public const string KeyTextClass = "KeyTextOutline";
        public const string CursorZoneClass = "CursorZoneOutline";
        // END OUTLINE COMPONENT

        //Command Edit Component
        public const string BeginSelectedElement = "BeginSelectedElement";
        public const string EndSelectedElement = "EndSelectedElement";
        public const string SelectedElementChar = "SelectedElementChar";
        //End Command Edit Component


        private ScreenHelper screenHelper;
        private XmlWriter xmlWriter;

        /// <summary>
        /// Fixed to DisplayEdit mode. The ScreenHelper passed in is reset at the start of every
        /// Render before new background samples are added to it.
        /// </summary>
        public NativeModeRendererSpans(ScreenHelper screenHelper) : base(RenderMode.DisplayEdit, null)
        {
            this.screenHelper = screenHelper;
        }

        // OUTLINE COMPONENT
        /// <summary>
        ///     Writes the screen data as HTML spans to the output stream.
        /// </summary>
        /// <param name="screenData">Reads characters and attributes from this source.</param>
        /// <param name="component">Not Used</param>
        /// <param name="themeTemplate">Not Used</param>
        /// <param name="outStream">Location to place the rendered screen data.</param>
        /// <param name="outlineOptions">Not Used</param>
        /// <param name="keyTextLocations">Locations of characters that the user must enter when prompted.</param>
        /// <param name="cursorZoneLocations">Locations of optional characters the user can enter.</param>
        /// <returns>None</returns>
        public override void Render(IScreenData screenData, IComponent component, ListComponentContainer themeTemplate, Stream outStream,
            bool outlineOptions = false, List<ScreenLocation> keyTextLocations = null, List<ScreenLocation> cursorZoneLocations = null,
            ScreenLocation selectedTextLocation = null)
        {

            // Fragment conformance with no XML declaration lets the output be embedded in a page
            // as plain markup. CloseOutput keeps its default, so closing the writer at the end
            // does not close outStream.
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Fragment,
                Encoding = Encoding.UTF8,

            };

            xmlWriter = XmlWriter.Create(outStream, settings);

            xmlWriter.WriteStartElement("pre");
            var cursorRow = screenData.CursorRow;
            var cursorCol = screenData.CursorColumn;

            int keyTextCounter = 0;
            int cursorZoneCounter = 0;

            bool textHighlighted = false;

            xmlWriter.WriteStartElement("span");
            xmlWriter.WriteAttributeString("id", "nativeMode");
            xmlWriter.WriteAttributeString("class", "NativeMode");

            screenHelper.Reset();

            // The all-bits-set starting value makes the first cell rebuild the class list, unless
            // that cell's attribute equals this value.
            TextAttribute lastAttribute = (TextAttribute)uint.MaxValue;
            // The class list is carried across cells and rows and rebuilt only when the attribute
            // changes, so runs of cells with the same style reuse one list.
            List<string> classList = new List<string>();
            for (var r = 0; r < screenData.ScreenRows; r++)
            {
                // These flags are reset for each row. dwideLastChar marks that the previous cell
                // was a double-wide character, dhighStarted that the double-high span is open, and
                // dwideDhighLast that the row ended on a bottom-line marker.
                bool dwideLastChar = false;
                bool dhighStarted = false;
                bool dwideDhighLast = false;
                for (var c = 0; c < screenData.ScreenColumns; c++)
                {

                    // The begin marker is an empty span written at the selection's first cell.
                    // From then on, every cell carries SelectedElementChar until the end marker is
                    // written.
                    if ((selectedTextLocation != null) && selectedTextLocation.DistanceFromPosition(r, c, screenData.ScreenColumns) == 0)
                    {
                        xmlWriter.WriteStartElement("span");
                        xmlWriter.WriteAttributeString("class", BeginSelectedElement);
                        xmlWriter.WriteAttributeString("data-row", r.ToString());
                        xmlWriter.WriteEndElement();
                        textHighlighted = true;
                    }

                    // Only the location at keyTextCounter is tested, so keyTextLocations must be
                    // in screen order. The span opened here stays open across cells and is closed
                    // further down, once the last cell of that location is written.
                    if ((keyTextLocations != null) && (keyTextCounter < keyTextLocations.Count) &&
                        (keyTextLocations[keyTextCounter].DistanceFromPosition(r, c, screenData.ScreenColumns) == 0))
                    {
                        xmlWriter.WriteStartElement("span");
                        xmlWriter.WriteAttributeString("id", string.Format("KeyText{0}", keyTextCounter));
                        xmlWriter.WriteAttributeString("class", KeyTextClass);
                    }

                    // Cursor zones follow the same scheme as key text, with their own counter and
                    // also in screen order.
                    if ((cursorZoneLocations != null) && (cursorZoneCounter < cursorZoneLocations.Count) &&
                        (cursorZoneLocations[cursorZoneCounter].DistanceFromPosition(r, c, screenData.ScreenColumns) == 0))
                    {
                        xmlWriter.WriteStartElement("span");
                        xmlWriter.WriteAttributeString("id", string.Format("CursorZone{0}", cursorZoneCounter));
                        xmlWriter.WriteAttributeString("class", CursorZoneClass);
                    }

                    TextAttribute attribute = screenData.AttributeAt(r, c);

                    // One sample is taken per 20 columns, so an 80-column row gives samples at
                    // columns 0, 20, 40 and 60.
                    if (c % 20 == 0)
                    {
                        screenHelper.AddBackgroundColorSample(attribute);
                    }

                    var chr = screenData.CharAt(r, c, 0);

                    // Determine if this character is double wide (only the first
                    // char of a double wide is known to set the attributes to double wide
                    // but the following char is also double wide)
                    // We also need to check the last char for double wideness in
                    // order to get the trailing space rendered
                    bool dwideLastOfPair = false;
                    // Only a character above 255 followed by DoubleWideEndCharacter counts as the
                    // first half of a pair. In the last column there is no next cell to test, so
                    // the check is skipped.
                    if (chr > 255 && c + 1 < screenData.ScreenColumns)
                    {
                        dwideLastOfPair = (screenData.CharAt(r, c + 1, 0) == TextCharacter.DoubleWideEndCharacter);
                    }

                    bool dwideLastSingleLine = false;
                    // A top-line end marker in the next cell opens one DWideDHighClass span per
                    // row, however many such cells the row has. That span is closed after the row.
                    if (chr >= ' ' && c + 1 < screenData.ScreenColumns)
                    {
                        dwideLastSingleLine = (screenData.CharAt(r, c + 1, 0) == TextCharacter.DoubleWideSingleLineEnd);
                        if (screenData.CharAt(r, c + 1, 0) == TextCharacter.DoubleWideTopLineEnd)
                        {
                            if (!dhighStarted)
                            {
                                xmlWriter.WriteStartElement("span");
                                xmlWriter.WriteAttributeString("class", DWideDHighClass);
                            }
                            dhighStarted = true;
                        }
                        else if (screenData.CharAt(r, c + 1, 0) == TextCharacter.DoubleWideBottomLineEnd)
                        {
                            // Setting dwideDhighLast stops the newline after this row, and the
                            // break leaves the current cell and the rest of the row unwritten.
                            dwideDhighLast = true;

                            break; // This is the last character on the screen, we are done with row.
                        }
                    }
                    else if (chr == TextCharacter.DoubleWideTopLineEnd)
                    {
                        // Skip the end marker of a double high line
                        continue;
                    }

                    // Comparing with the last attribute avoids rebuilding the same list. The
                    // cached list itself is never changed, which is why per-cell classes go into
                    // extraClasses.
                    if (attribute != lastAttribute)
                    {
                        classList = BuildClassList(attribute);
                        lastAttribute = attribute;
                    }

                    // Per-cell classes (cursor, double-wide, selection) are collected apart from
                    // the attribute classes and appended after them. For example, a bold
                    // red-on-black cursor cell gives "char-bold char-fg-red char-bg-blk
                    // char-cursor".
                    List<string> extraClasses = new List<string>();
                    if (cursorRow == r && cursorCol == c)
                    {
                        extraClasses.Add(CursorClass);
                    }

                    if (dwideLastOfPair)
                    {
                        extraClasses.Add(DoubleWideClass);
                    }
                    else if (dwideLastSingleLine)
                    {
                        extraClasses.Add(DWideSingleLineClass);
                    }

                    // The cell right after a double-wide character is marked space-dwide once and
                    // the flag is cleared, so only that one cell gets the class.
                    if (dwideLastChar)
                    {
                        extraClasses.Add(DoubleWideSpace);
                        dwideLastChar = false;
                    }

                    if (textHighlighted)
                    {
                        extraClasses.Add(SelectedElementChar);
                    }

                    var classString = string.Join(" ", classList.Concat(extraClasses));

                    // Create a span containing the character for the class list just created.
                    xmlWriter.WriteStartElement("span");
                    // data-row and data-col give each cell span its zero-based screen position.
                    xmlWriter.WriteAttributeString("data-row", r.ToString());
                    xmlWriter.WriteAttributeString("data-col", c.ToString());
                    xmlWriter.WriteAttributeString("class", classString);
                    if (attribute.ForegroundMatchesBackground || attribute.Hidden)
                    {
                        // Write a space instead of a hidden character
                        // (avoids browser issue that would selectively display a char)
                        xmlWriter.WriteString(" ");
                    }
                    else
                    {
                        xmlWriter.WriteString(screenData.TextAtPosition(r, c, true));
                    }
                    xmlWriter.WriteEndElement();

                    // Double wide characters are really two characters wide. We 
                    // received a double wide character and rendered it, now render
                    // a trailing space to take the place of the next character in the
                    // terminal capture buffer with the current attributes.
                    if (dwideLastOfPair | dwideLastSingleLine)
                    {
                        // The filler span repeats the character's data-col and has no class.
                        xmlWriter.WriteStartElement("span");
                        xmlWriter.WriteAttributeString("data-row", r.ToString());
                        xmlWriter.WriteAttributeString("data-col", c.ToString());
                        xmlWriter.WriteString(" ");
                        xmlWriter.WriteEndElement();
                        dwideLastChar = true;
                    }

                    // OUTLINE COMPONENT
                    if ((keyTextLocations != null) && (keyTextCounter < keyTextLocations.Count))
                    {
                        // distanceFrom equals length - 1 on the location's last cell. For example,
                        // a location of Length 3 is closed after the cell at distance 2, and the
                        // counter then moves on to the next location.
                        var distanceFrom = keyTextLocations[keyTextCounter].DistanceFromPosition(r, c, screenData.ScreenColumns);
                        var length = keyTextLocations[keyTextCounter].Length(screenData.ScreenColumns);
                        if (distanceFrom == length - 1)
                        {
                            xmlWriter.WriteEndElement();
                            keyTextCounter++;
                        }
                    }

                    if ((cursorZoneLocations != null) && (cursorZoneCounter < cursorZoneLocations.Count))
                    {
                        var distanceFrom = cursorZoneLocations[cursorZoneCounter].DistanceFromPosition(r, c, screenData.ScreenColumns);
                        var length = cursorZoneLocations[cursorZoneCounter].Length(screenData.ScreenColumns);
                        if (distanceFrom == length - 1)
                        {
                            xmlWriter.WriteEndElement();
                            cursorZoneCounter++;
                        }
                    }
                    // END OUTLINE COMPONENT

                    if (selectedTextLocation != null)
                    {
                        // The end marker follows the selection's last cell by the same length - 1
                        // test, and the cells after it are no longer highlighted.
                        var distanceFrom = selectedTextLocation.DistanceFromPosition(r, c, screenData.ScreenColumns);
                        var length = selectedTextLocation.Length(screenData.ScreenColumns);
                        if (distanceFrom == length - 1)
                        {
                            xmlWriter.WriteStartElement("span");
                            xmlWriter.WriteAttributeString("class", EndSelectedElement);
                            xmlWriter.WriteAttributeString("data-row", r.ToString());
                            xmlWriter.WriteEndElement();
                            textHighlighted = false;
                        }
                    }
                }   // End of one Row

                // Only the double-high span is closed here. Key-text or cursor-zone spans that are
                // still open stay open into the next row.
                if (dhighStarted)
                {
                    xmlWriter.WriteEndElement();
                }

                // New Line must go after all spans are closed:
                if (!dwideDhighLast)
                {
                    xmlWriter.WriteString("\n");
                }
            }
            // These two closes end the nativeMode span and the pre. Close then flushes the writer
            // into outStream.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            xmlWriter.Close();
        }

        private void FilterSelectedRow(ScreenLocation selection, List<ScreenLocation> locations)
        {
            if ((selection == null) || locations == null) return;

            var locationsCount = locations.Count;
        }

        /// <summary>
        /// Builds the attribute classes in a fixed order: bold, underline, blink, italic, crossout,
        /// faint, protected and column, then the foreground and background colors. For inverted
        /// text the indices swap, so foreground 2 on background 0 gives char-fg-blk char-bg-grn.
        /// </summary>
        private static List<string> BuildClassList(TextAttribute attribute)
        {
            var foregroundIndex = attribute.ForegoundIndex;
            var backgroundIndex = attribute.BackgroundIndex;
            List<string> classList = new List<string>();

            if (attribute.Bold)
            {
                classList.Add(BoldClass);
            }

            if (attribute.Underlined)
            {
                classList.Add(UnderlineClass);
            }

            if (attribute.Blink)
            {
                classList.Add(BlinkClass);
            }

            if (attribute.Italic)
            {
                classList.Add(ItalicClass);
            }

            if (attribute.CrossedOut)
            {
                classList.Add(CrossoutClass);
            }

            if (attribute.Faint)
            {
                classList.Add(FaintClass);
            }

            if (attribute.Protected)
            {
                classList.Add(ProtectedClass);
            }

            if (attribute.Column)
            {
                classList.Add(ColumnClass);
            }

            if (attribute.Inverted)
            {
                if (backgroundIndex < colorList.Count)
                {
                    classList.Add(ForegroundClassPrefix + colorList[(int)backgroundIndex]);
                }
                if (foregroundIndex < colorList.Count)
                {
                    classList.Add(BackgroundClassPrefix + colorList[(int)foregroundIndex]);
                }
            }
            else
            {
                if (foregroundIndex < colorList.Count)
                {
                    classList.Add(ForegroundClassPrefix + colorList[(int)foregroundIndex]);
                }
                if (backgroundIndex < colorList.Count)
                {
                    classList.Add(BackgroundClassPrefix + colorList[(int)backgroundIndex]);
                }
            }
            return classList;
        }
    }
}
