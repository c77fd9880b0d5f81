using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;

namespace Dorvoza.Render
{
    /// <summary>
    /// Renders a component tree as the HTML fragment of a modern screen. Each component is written
    /// by the renderer that HtmlRendererFactory gives for its type.
    /// </summary>
    public class HtmlScreenRenderer
    {
        private const string StylePrefix = "style=";

        /// <summary>
        /// The message of the last message-only screen, kept for the next template that asks for it
        /// with insert-message="auto".
        /// </summary>
        private static MessageComponent _inlineMessage;

        private readonly EvaluateJavaScriptDelegate _scriptDelegate;

        public HtmlScreenRenderer(RenderMode mode, EvaluateJavaScriptDelegate scriptDelegate)
        {
            Mode = mode;
            _scriptDelegate = scriptDelegate;
        }

        public RenderMode Mode { get; }

        /// <summary>
        /// The theme reaches the page through its css (BuildThemeCss), so themeTemplate is not read
        /// here; the outline arguments are for the native renderer.
        /// </summary>
        public virtual void Render(IScreenData screenData, IComponent component, ListComponentContainer themeTemplate, Stream outStream,
            bool outlineOptions = false, List<ScreenLocation> keyTextLocations = null, List<ScreenLocation> cursorZoneLocations = null,
            ScreenLocation selectedTextLocation = null)
        {
            if (component == null)
            {
                return;
            }

            var messageListener = new ExtractMessageListener();
            new ComponentWalker(messageListener).WalkComponents(component);
            if (messageListener.GetMessage() != null)
            {
                SetInlineMessage(messageListener.GetMessage());
            }

            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Fragment,
                Encoding = new UTF8Encoding(false)
            };
            using (var xmlWriter = XmlWriter.Create(outStream, settings))
            {
                HtmlRendererFactory.Get(component.GetType())?.Render(component, xmlWriter, new ScreenReader(screenData), _scriptDelegate);
            }
        }

        /// <summary>
        /// Writes the tag's id, its class (the given classes, then its StyleClass) and its style. An
        /// entry of the form "style=..." is added to the style instead of the class.
        /// </summary>
        public static void InsertAttributes(IHtmlTag htmlTag, XmlWriter xmlWriter, params string[] classes)
        {
            var styles = new List<string> { htmlTag?.Style };
            var classList = new List<string>();
            foreach (var entry in classes)
            {
                if (entry != null && entry.StartsWith(StylePrefix))
                {
                    styles.Add(entry.Substring(StylePrefix.Length));
                }
                else
                {
                    classList.Add(entry);
                }
            }
            classList.Add(htmlTag?.StyleClass);

            if (!string.IsNullOrEmpty(htmlTag?.Id))
            {
                xmlWriter.WriteAttributeString("id", htmlTag.Id);
            }
            var classAttribute = ConcatAttributes(classList.ToArray());
            if (classAttribute.Length > 0)
            {
                xmlWriter.WriteAttributeString("class", classAttribute);
            }
            var style = string.Concat(styles.Where(s => !string.IsNullOrEmpty(s)).Select(s => s.EndsWith(";") ? s : s + ";"));
            if (style.Length > 0)
            {
                xmlWriter.WriteAttributeString("style", style);
            }
        }

        /// <summary>
        /// Joins the non-empty parts with single spaces.
        /// </summary>
        public static string ConcatAttributes(params string[] attributes)
        {
            return attributes == null ? string.Empty : string.Join(" ", attributes.Where(a => !string.IsNullOrEmpty(a)));
        }

        public static MessageComponent GetInlineMessage()
        {
            return _inlineMessage;
        }

        public static void SetInlineMessage(MessageComponent message)
        {
            _inlineMessage = message;
        }
    }
}
