using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    /// <summary>
    /// Renders a list container as a div around its children. The root has no element of its own:
    /// its children are the top of the page.
    /// </summary>
    internal class ContainerRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var container = component as ListComponentContainer;
            if (container == null)
            {
                return;
            }

            var tag = component as IHtmlTag;
            if (tag != null)
            {
                xmlWriter.WriteStartElement("div");
                HtmlScreenRenderer.InsertAttributes(tag, xmlWriter, "component-element", tag.ClassName);
            }
            foreach (IComponent child in container)
            {
                HtmlRendererFactory.Get(child.GetType())?.Render(child, xmlWriter, screenReader, scriptDelegate);
            }
            if (tag != null)
            {
                // A full end tag, since HTML does not read <div/> as an empty div.
                xmlWriter.WriteFullEndElement();
            }
        }
    }
}
