/*
 * Writes a logo component as a one-row HTML table: an optional image cell followed by a title cell
 * that holds the title in a span. The interface Render always treats the logo as editable, which
 * adds the component-element class; the second overload lets a caller leave it out. A suppressed
 * logo, or a component that is not a LogoComponent, writes nothing.
 */
using System;
using System.Text;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    internal class LogoComponentRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            Render(component, xmlWriter, true);
        }

        public void Render(IComponent component, XmlWriter xmlWriter, bool editable)
        {
            if (!(component is LogoComponent logo))
            {
                return;
            }
            if (logo.IsSuppressed)
            {
                return;
            }
            xmlWriter.WriteStartElement("table");

            xmlWriter.WriteAttributeString("id", logo.Id);
            xmlWriter.WriteAttributeString("style", logo.Style);
            var classAttribute = editable ? ConcatAttributes("component-element", "ModernBanner") : "ModernBanner";
            xmlWriter.WriteAttributeString("class", classAttribute);

            xmlWriter.WriteStartElement("tr");

            // If no image, don't render the td or img elements
            if (logo.ImageRef != null)
            {
                xmlWriter.WriteStartElement("td");
                xmlWriter.WriteAttributeString("class", "LogoContainer");

                // Backslashes become forward slashes, so images\logo.png is written as
                // images/logo.png.
                var fixedImageRef = new StringBuilder(logo.ImageRef);
                // Turn any backslashes into forward slashes
                fixedImageRef.Replace('\\', '/');

                xmlWriter.WriteStartElement("img");
                xmlWriter.WriteAttributeString("class", ConcatAttributes("LogoImage"));
                xmlWriter.WriteAttributeString("src", fixedImageRef.ToString());
                xmlWriter.WriteAttributeString("style", logo.Style);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("td");
            
            xmlWriter.WriteAttributeString("style", logo.Style);
            xmlWriter.WriteAttributeString("class", ConcatAttributes("TitleContainer", logo.StyleClass));

            xmlWriter.WriteStartElement("span");
            xmlWriter.WriteAttributeString("class", "BannerTitle");
            if (logo.Title != null)
            {
                xmlWriter.WriteString(logo.Title);
            }

            // These four closes end, in order, the span, the title td, the tr and the table.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Joins the parts with single spaces. A separator is added before each part once output
        /// has started, so ("TitleContainer", null) gives "TitleContainer " with a trailing space,
        /// which adds no class in HTML.
        /// </summary>
        private string ConcatAttributes(params string[] attributes)
        {
            if (attributes == null)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            foreach (var attribute in attributes)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(attribute);
            }
            return sb.ToString();
        }
    }
}
