using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Dorvoza.Screen;

namespace CaptureReader_Shared
{
    /// <summary>
    /// Writes screens to a capture file (.wltsc), an XML document such as
    /// <code>
    /// &lt;screens&gt;
    ///   &lt;screen name="Main" rows="24" columns="80" cursor-row="20" cursor-column="7"&gt;
    ///     &lt;tag&gt;menu&lt;/tag&gt;
    ///     &lt;field row="20" column="7" length="2" type="NumericOnly" /&gt;
    ///     &lt;row chars="004D 0041 0915+094D ..." attributes="FFFF FFFF 1FF07 ..." /&gt;
    ///   &lt;/screen&gt;
    /// &lt;/screens&gt;
    /// </code>
    /// Positions are 0-based and a field's type is a ScreenField.FieldTypes name. There is one
    /// row element for each screen row, in order. Its chars and attributes hold one entry for each
    /// column, separated by blanks: the cell's characters as 4-digit hex UTF-16 code units joined
    /// by '+', and the cell's TextAttribute.Attribute in hex. Name and tags are XML text; control
    /// characters in them are written as character references, which the reader accepts.
    /// </summary>
    public static class CaptureWriter
    {
        /// <summary>
        /// Writes any IScreenData. Returns false when the file cannot be created or written; the
        /// file may then be left part-written.
        /// </summary>
        public static bool WriteScreenData(List<IScreenData> screens, string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, CheckCharacters = false };
            try
            {
                using (XmlWriter writer = XmlWriter.Create(path, settings))
                {
                    writer.WriteStartElement("screens");
                    foreach (IScreenData screen in screens)
                    {
                        WriteScreen(writer, screen);
                    }
                    writer.WriteEndElement();
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static void WriteScreen(XmlWriter writer, IScreenData screen)
        {
            writer.WriteStartElement("screen");
            writer.WriteAttributeString("name", screen.Name);
            WriteNumber(writer, "rows", screen.ScreenRows);
            WriteNumber(writer, "columns", screen.ScreenColumns);
            WriteNumber(writer, "cursor-row", screen.CursorRow);
            WriteNumber(writer, "cursor-column", screen.CursorColumn);
            foreach (string tag in screen.Tags)
            {
                writer.WriteElementString("tag", tag);
            }
            foreach (ScreenField field in screen.ScreenFields ?? new ScreenField[0])
            {
                writer.WriteStartElement("field");
                WriteNumber(writer, "row", field.StartRow);
                WriteNumber(writer, "column", field.StartCol);
                WriteNumber(writer, "length", field.Length);
                writer.WriteAttributeString("type", field.Type.ToString());
                writer.WriteEndElement();
            }
            for (int row = 0; row < screen.ScreenRows; row++)
            {
                WriteRow(writer, screen, row);
            }
            writer.WriteEndElement();
        }

        private static void WriteRow(XmlWriter writer, IScreenData screen, int row)
        {
            StringBuilder chars = new StringBuilder();
            StringBuilder attributes = new StringBuilder();
            for (int col = 0; col < screen.ScreenColumns; col++)
            {
                if (col > 0)
                {
                    chars.Append(' ');
                    attributes.Append(' ');
                }
                for (int index = 0; index < screen.ScriptCharsAt(row, col); index++)
                {
                    if (index > 0)
                    {
                        chars.Append('+');
                    }
                    chars.Append(((int)screen.CharAt(row, col, index)).ToString("X4", CultureInfo.InvariantCulture));
                }
                attributes.Append(screen.AttributeAt(row, col).Attribute.ToString("X", CultureInfo.InvariantCulture));
            }
            writer.WriteStartElement("row");
            writer.WriteAttributeString("chars", chars.ToString());
            writer.WriteAttributeString("attributes", attributes.ToString());
            writer.WriteEndElement();
        }

        private static void WriteNumber(XmlWriter writer, string name, int value)
        {
            writer.WriteAttributeString(name, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
