/*
 * Writes a menu item as a wrapping div with the component's attributes. Inside it is a button
 * input labelled with Label, whose click passes Value to a menuAction call.
 */
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.TE.Util;

namespace Dorvoza.Render
{
    internal class MenuItemRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var comp = component as MenuItemComponent;
            if (comp == null)
            {
                return;
            }

            xmlWriter.WriteStartElement("div");
            HtmlScreenRenderer.InsertAttributes(comp, xmlWriter, new[] {
                    "component-element",
                    "ModernMenuItem",
                    "Tableable",
                    "Footerable"
                });

            xmlWriter.WriteStartElement("input");
            xmlWriter.WriteAttributeString("class", HtmlScreenRenderer.ConcatAttributes(comp.ButtonStyleClass,
                "ModernMenuButton"));
            xmlWriter.WriteAttributeString("type", "button");
            // A null Label leaves the input without a value attribute, so no caption text is
            // written.
            if (comp.Label != null)
            {
                xmlWriter.WriteAttributeString("value", comp.Label);
            }

            // Value is JavaScript-string encoded so it can sit inside the single-quoted argument.
            // A null Value leaves the button with no onClick.
            if (comp.Value != null)
            {
                var safeValue = JavaScriptUtil.EncodeJsString(comp.Value, false, false);
                xmlWriter.WriteAttributeString("onClick", $"Velocity.menuAction('{safeValue}')");
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }
    }
}
