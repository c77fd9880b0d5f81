using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    /// <summary>
    /// Writes one kind of component as HTML. HtmlRendererFactory picks the renderer by type.
    /// </summary>
    public interface IComponentRenderer
    {
        void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader, EvaluateJavaScriptDelegate scriptDelegate);
    }
}
