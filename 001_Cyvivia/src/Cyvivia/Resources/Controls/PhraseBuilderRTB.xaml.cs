/*
 * Rich text box whose copy handler writes its own XAML to the clipboard. ToXaml first walks the
 * FlowDocument with ObjectHelper and FlowDocumentVisitors to call UpdateChildSource on each
 * InlineElementContainer. It then saves the selection, or the whole document when nothing is
 * selected, as XAML. A copy whose saved XAML has a Span root is rewrapped as a Section holding one
 * Paragraph before it goes on the clipboard. A second extension writes any XmlNode to a string in
 * a chosen encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using TextRange = System.Windows.Documents.TextRange;

namespace Cyvivia.Resources.Controls
{
    public partial class PhraseBuilderRTB : RichTextBox
    {
        /// <summary>
        /// Each selector handles one element type and returns null for the rest. Rows and cells are
        /// reached by flattening from the Table, because no selector handles a row group or row.
        /// Columns and a cell's BorderBrush are visited as nodes, but nothing lies below them.
        /// </summary>
        static readonly Func<object, object>[] FlowDocumentVisitors = {
            x => x is FlowDocument ? ((FlowDocument)x).Blocks : null,
            x => x is Section ? ((Section)x).Blocks : null,
            x => x is BlockUIContainer ? ((BlockUIContainer)x).Child : null,
            x => x is InlineElementContainer ? ((InlineElementContainer)x).Child : null,
            x => x is Span ? ((Span)x).Inlines : null,
            x => x is Paragraph ? ((Paragraph)x).Inlines : null,
            x => x is Table ? ((Table)x).RowGroups : null,
            x => x is Table ? ((Table)x).Columns : null,
            x => x is Table ? ((Table)x).RowGroups.SelectMany(rg => rg.Rows) : null,
            x => x is Table ? ((Table)x).RowGroups.SelectMany(rg => rg.Rows).SelectMany(r => r.Cells) : null,
            x => x is TableCell ? ((TableCell)x).Blocks : null,
            x => x is TableCell ? ((TableCell)x).BorderBrush : null,
            x => x is List ? ((List)x).ListItems : null,
            x => x is ListItem ? ((ListItem)x).Blocks : null,
        };

        public PhraseBuilderRTB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only InlineElementContainer nodes reached through the visitors are updated; content in
        /// element types with no selector is not walked.
        /// </summary>
        public void UpdateDocument()
        {
            ObjectHelper.ExecuteRecursive<InlineElementContainer>(this.Document, 
                i => 
                    {
                        i.UpdateChildSource();
                    }, 
                FlowDocumentVisitors);
        }

        private void RichTextBox_Copying(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.DataObject != null)
            {
                // ToXaml refreshes the containers first, so the copy has their current state.
                string xaml = this.ToXaml();
                // Only a Span root, a selection within one paragraph, is flattened; a Section of
                // paragraphs is copied as saved.
                if (xaml.StartsWith("<Span"))
                {
                    RemoveSpanNodes(ref xaml);
                }

                // Only the Xaml format is set here; other formats already in the data object are
                // left alone.
                e.DataObject.SetData(DataFormats.Xaml, xaml);

                // In debug mode the XAML is parsed and the result dropped, so malformed markup
                // throws here instead of reaching a paste.
                if (App.AllowDebugMode())
                    XElement.Parse(xaml).ToString();

                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps only the inner markup of the first root node and wraps it in one Section and
        /// Paragraph with the presentation namespace, so only inline content may come in.
        /// </summary>
        private void RemoveSpanNodes(ref string xaml)
        {
            // For example "<Span xmlns=…><Run>ab</Run></Span>" becomes "<Section
            // xmlns=…><Paragraph><Run>ab</Run></Paragraph></Section>".
            var doc = new XmlDocument();
            doc.LoadXml(xaml);
            string innerXml = doc.FirstChild.InnerXml;
            xaml = "<Section xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'><Paragraph>";
            xaml += innerXml;
            xaml += "</Paragraph></Section>";
        }
    }

    public static class PhraseBuilderRTBExtensions
    {
        public static string ToXaml(this PhraseBuilderRTB rtb, bool formatted = false, TextRange range = null)
        {
            rtb.UpdateDocument();

            if (range == null)
            {
                // An empty selection means the whole document is saved.
                range = rtb.Selection.IsEmpty ?
                    new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd) :
                    new TextRange(rtb.Selection.Start, rtb.Selection.End);
            }

            using (var memoryStream = new MemoryStream())
            {
                // The third argument keeps the text elements in the saved markup.
                range.Save(memoryStream, DataFormats.Xaml, true);
                // Rewinds after writing; without it the reader would start at the end and return
                // an empty string.
                memoryStream.Position = 0;
                using (var reader = new StreamReader(memoryStream, Encoding.UTF8))
                {
                    var xaml = reader.ReadToEnd();
                    if (formatted)
                        xaml = XElement.Parse(xaml).ToString();
                    return xaml;
                }
            }
        }

        /// <summary>
        /// The added parameters keep this overload apart from object.ToString; the same encoding
        /// writes the bytes and decodes them back.
        /// </summary>
        public static string ToString(this XmlNode node, Encoding encoding, Formatting formatting = Formatting.None)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new XmlTextWriter(memoryStream, encoding) { Formatting = formatting })
            {
                node.WriteTo(writer);
                // Flushes so any output the writer still buffers reaches the stream before
                // ToArray.
                writer.Flush();
                return encoding.GetString(memoryStream.ToArray());
            }
        }
    }
}
