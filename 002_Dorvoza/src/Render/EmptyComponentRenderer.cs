/*
 * Holds two renderers. One writes an empty div with an EmptyComponent's attributes and class name;
 * the other writes a TableComponent as an HTML table. The table renderer walks every row and
 * column and sizes each cell from the table's column widths. It hands each cell's component to the
 * renderer HtmlRendererFactory returns for that component's runtime type, passing the same writer,
 * screen reader and script delegate down.
 */
using System;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    internal class EmptyComponentRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var div = component as EmptyComponent;
            if (div == null)
            {
                return;
            }

            xmlWriter.WriteStartElement("div");

            HtmlScreenRenderer.InsertAttributes(component as IHtmlTag, xmlWriter, new[] {
                    div.ClassName
                });

            xmlWriter.WriteEndElement();
        }
    }

    internal class TableRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var comp = component as TableComponent;
            if (comp == null)
            {
                return;
            }

            var isDynamic = comp.IsDynamic;

            xmlWriter.WriteStartElement("table");
            HtmlScreenRenderer.InsertAttributes(comp, xmlWriter,
                "ModernTable",
                $"style=width:{comp.Width}%;",
                "Footerable");
            var rows = comp.RowCount;
            var cols = comp.ColumnCount;

            // AlternatingRowColor drops its first character, such as the '#' in "#FF8800", and the
            // rest is parsed as hex, giving 16746496 here. Text that is not hex leaves the value
            // null, so no row gets a background color.
            int? altRowColorInteger = null;
            if (!string.IsNullOrEmpty(comp.AlternatingRowColor))
            {
                try
                {
                    altRowColorInteger = Int32.Parse(comp.AlternatingRowColor.Remove(0, 1), System.Globalization.NumberStyles.HexNumber);
                }
                catch (FormatException)
                {
                    // Ignore altRowColor
                }
            }

            for (var iRow = 0; iRow < rows; iRow++)
            {
                xmlWriter.WriteStartElement("tr");

                // if is dynamic, add onClick event
                if (isDynamic)
                {
                    // The onClick passes the table Id and the zero-based row index, so the first
                    // row reports 0.
                    xmlWriter.WriteAttributeString("onClick", $"Velocity.tableAction('{comp.Id}',{iRow})");
                }   
                // Rows 0, 2, 4 get row-even; the alternating color only goes on rows 1, 3, 5.
                if(iRow % 2 == 0)
                {
                    xmlWriter.WriteAttributeString("class", "row-even");
                }
                else
                {
                    xmlWriter.WriteAttributeString("class", "row-odd");
                    if (altRowColorInteger.HasValue)
                    {
                        xmlWriter.WriteAttributeString("style",
                            "background-color:" + ComponentStyle.ToRgbaString((int) altRowColorInteger));
                    }
                }

                for (var iCol = 0; iCol < cols; iCol++)
                {
                    xmlWriter.WriteStartElement("td");
                    // Invariant culture keeps a decimal point in the width, so 12.5 is written as
                    // width:12.5% whatever the current culture is.
                    var style = string.Format(System.Globalization.CultureInfo.InvariantCulture, "width:{0}%;", comp.GetColumnWidth(iCol));
                    xmlWriter.WriteAttributeString("style", style);
                    var cellComponent = comp.GetComponent(iRow, iCol);

                    var cellRenderer = HtmlRendererFactory.Get(cellComponent.GetType());
                    // A cell type with no registered renderer leaves its td empty.
                    if (cellRenderer != null)
                    {
                        cellRenderer.Render(cellComponent, xmlWriter, screenReader, scriptDelegate);
                    }

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }
    }
}
