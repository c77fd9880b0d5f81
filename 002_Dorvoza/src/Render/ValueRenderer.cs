/*
 * Writes one element per component from its display value, which is read through the ScreenReader.
 * A component that lacks either IHtmlTag or IDisplayValue writes nothing. Fields and images carry
 * the value in an attribute and close with a short end tag. Headers and text write the value as
 * content and need a full end tag, so an empty value still gives <div></div>.
 */
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    /// <summary>
    /// Renders a header or text as a div of its display value, a field as an input holding it and
    /// an image as an img whose source it is.
    /// </summary>
    internal class ValueRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var tag = component as IHtmlTag;
            var displayValue = component as IDisplayValue;
            if (tag == null || displayValue == null)
            {
                return;
            }

            var value = displayValue.GetDisplayValue(screenReader);
            var field = component as FieldComponent;
            var isImage = component is ImageComponent;
            // For example, a FieldComponent with value "ABC" and no Type becomes <input
            // type="text" value="ABC">, with maxlength only when it is set.
            xmlWriter.WriteStartElement(field != null ? "input" : isImage ? "img" : "div");
            // Every value element gets the three marker classes, after component-element and the
            // tag's ClassName.
            HtmlScreenRenderer.InsertAttributes(tag, xmlWriter, "component-element", tag.ClassName, "Spannable", "Tableable", "Footerable");
            if (field != null)
            {
                xmlWriter.WriteAttributeString("type", string.IsNullOrEmpty(field.Type) ? "text" : field.Type);
                if (!string.IsNullOrEmpty(field.MaxLength))
                {
                    xmlWriter.WriteAttributeString("maxlength", field.MaxLength);
                }
                if (value != null)
                {
                    xmlWriter.WriteAttributeString("value", value);
                }
                xmlWriter.WriteEndElement();
            }
            else if (isImage)
            {
                if (value != null)
                {
                    xmlWriter.WriteAttributeString("src", value);
                }
                xmlWriter.WriteEndElement();
            }
            else
            {
                // A null value leaves the div empty, and WriteString escapes any markup in the
                // text.
                if (value != null)
                {
                    xmlWriter.WriteString(value);
                }
                xmlWriter.WriteFullEndElement();
            }
        }
    }
}
