/*
 * Parses a capture XML document into a list of ScreenData screens and turns every failure into a
 * ScreenFileError result instead of an exception. The path overload checks that the file exists,
 * opens it and hands the stream to the stream overload. That overload loads the whole document,
 * checks the root and maps each screen element through ReadScreen. ReadScreen checks row and cell
 * counts, builds the screen, and adds tags and fields through ReadField. ReadCells, ReadNumber and
 * ReadAttribute throw FormatException on missing or malformed data, and the stream overload
 * reports that as InvalidFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace CaptureReader_Shared
{
    /// <summary>
    /// Reads capture files (.wltsc) in the format described on CaptureWriter. Neither overload
    /// throws for a missing, unreadable or damaged file: result then tells why and the list is
    /// empty, never null.
    /// </summary>
    public static class CaptureReader
    {
        /// <summary>
        /// AllowHexSpecifier alone accepts bare hex digits only: "1FF07" parses, while "0x1F", a
        /// sign or surrounding blanks throw FormatException.
        /// </summary>
        private const NumberStyles Hex = NumberStyles.AllowHexSpecifier;

        public enum ScreenFileError
        {
            ScreenFileOK,
            FileNotFound,
            /// <summary>
            /// The file exists but could not be opened or read.
            /// </summary>
            FileReadError,
            /// <summary>
            /// The content is not a well-formed capture, for example truncated or not XML.
            /// </summary>
            InvalidFile
        }

        public static List<IScreenData> ReadScreenData(string path, out ScreenFileError result)
        {
            // File.Exists also returns false for a null, empty or invalid path, so those report
            // FileNotFound too.
            if (!File.Exists(path))
            {
                result = ScreenFileError.FileNotFound;
                return new List<IScreenData>();
            }
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    // Read errors inside the stream overload are caught there; this catch only
                    // sees failures of OpenRead itself.
                    return ReadScreenData(stream, out result);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                result = ScreenFileError.FileReadError;
                return new List<IScreenData>();
            }
        }

        /// <summary>
        /// The stream is read from its current position and left open.
        /// </summary>
        public static List<IScreenData> ReadScreenData(Stream stream, out ScreenFileError result)
        {
            try
            {
                XDocument document;
                // CheckCharacters = false lets the character references for control characters,
                // which the writer emits, load. XmlReader.Create leaves the stream open by
                // default, so the caller's stream stays usable.
                using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { CheckCharacters = false }))
                {
                    // The whole document is loaded before any screen is built, so a damaged screen
                    // anywhere fails the whole read and no partial list is returned.
                    document = XDocument.Load(reader);
                }
                if (document.Root.Name != "screens")
                {
                    throw new FormatException("The root is not screens.");
                }
                // ToList forces every ReadScreen call inside this try, so their exceptions become
                // InvalidFile. An empty screens element gives an empty list with ScreenFileOK.
                List<IScreenData> screens = document.Root.Elements("screen").Select(ReadScreen).ToList<IScreenData>();
                result = ScreenFileError.ScreenFileOK;
                return screens;
            }
            catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException)
            {
                result = ScreenFileError.InvalidFile;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                result = ScreenFileError.FileReadError;
            }
            return new List<IScreenData>();
        }

        /// <summary>
        /// The cells are split and counted before the screen is made, so a damaged rows or columns
        /// count cannot ask for a huge screen.
        /// </summary>
        private static ScreenData ReadScreen(XElement element)
        {
            int rows = ReadNumber(element, "rows");
            int columns = ReadNumber(element, "columns");
            XElement[] rowElements = element.Elements("row").ToArray();
            // A negative rows value can never equal the element count, so it fails here too. For
            // example, rows="2" with three row elements throws.
            if (rowElements.Length != rows || columns < 0)
            {
                throw new FormatException("The rows or columns count does not fit the row elements.");
            }
            // Each row must hold exactly columns entries: with columns="80", a row with 79 entries
            // throws.
            string[][] chars = rowElements.Select(row => ReadCells(row, "chars", columns)).ToArray();
            string[][] attributes = rowElements.Select(row => ReadCells(row, "attributes", columns)).ToArray();

            // Rows and columns are now backed by real entries, so the arrays are no larger than
            // the file's data. The cursor values are not range-checked.
            ScreenData screen = new ScreenData(rows, columns)
            {
                Name = (string)element.Attribute("name") ?? string.Empty,
                CursorRow = ReadNumber(element, "cursor-row"),
                CursorColumn = ReadNumber(element, "cursor-column")
            };
            screen.Tags.AddRange(element.Elements("tag").Select(tag => tag.Value));
            screen.Fields.AddRange(element.Elements("field").Select(ReadField));
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    // An entry such as "0041+0042" splits into two codes and gives a two-character
                    // cell. A code above FFFF throws OverflowException, and an empty entry throws
                    // FormatException.
                    string cell = new string(chars[row][col].Split('+').Select(code => (char)ushort.Parse(code, Hex, CultureInfo.InvariantCulture)).ToArray());
                    screen.SetCell(row, col, cell, (TextAttribute)uint.Parse(attributes[row][col], Hex, CultureInfo.InvariantCulture));
                }
            }
            return screen;
        }

        private static FieldItem ReadField(XElement element)
        {
            ScreenField.FieldTypes type;
            string typeName = ReadAttribute(element, "type");
            // TryParse also accepts numeric strings, so IsDefined is needed: "99" parses to a
            // value with no named member and is rejected.
            if (!Enum.TryParse(typeName, out type) || !Enum.IsDefined(typeof(ScreenField.FieldTypes), type))
            {
                throw new FormatException("Unknown field type " + typeName + ".");
            }
            // The checked casts limit row and column to 0–255 and length to 0–65535; -1 or 256
            // throws OverflowException.
            return new FieldItem(checked((byte)ReadNumber(element, "row")), checked((byte)ReadNumber(element, "column")),
                checked((UInt16)ReadNumber(element, "length")), type);
        }

        private static string[] ReadCells(XElement row, string name, int columns)
        {
            // Split keeps empty entries, so a doubled blank adds an entry and breaks the count
            // check.
            string[] cells = ReadAttribute(row, name).Split(' ');
            if (cells.Length != columns)
            {
                throw new FormatException("A row does not have one " + name + " entry for each column.");
            }
            return cells;
        }

        private static int ReadNumber(XElement element, string name)
        {
            // Only a leading sign is allowed: "-3" parses, while " 3" and "1,000" throw
            // FormatException.
            return int.Parse(ReadAttribute(element, name), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        private static string ReadAttribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                throw new FormatException("The " + element.Name + " element has no " + name + ".");
            }
            return attribute.Value;
        }
    }
}
