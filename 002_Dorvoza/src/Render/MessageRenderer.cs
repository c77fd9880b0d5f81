/*
 * Writes a message component as a div with a title part and a description part, styled by the
 * message type. A component with InsertMessage set acts only as a placeholder. When the attribute
 * is "auto", it renders the inline message stored through HtmlScreenRenderer's static accessors
 * and then clears it. In every case the placeholder writes nothing of its own. A message with
 * Match set is written only when TemplateMatcher finds that pattern on the current screen.
 */
using System;
using System.Text;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.Template.Find;

namespace Dorvoza.Render
{
    internal class MessageRenderer : IComponentRenderer
    {
        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var messageComponent = component as MessageComponent;
            if (messageComponent == null)
            {
                return;
            }

            var style = SelectStyle(messageComponent);

            if (!string.IsNullOrEmpty(messageComponent.InsertMessage))
            {
                var componentToRender = HtmlScreenRenderer.GetInlineMessage();

                //render the stored inline message only if attribute is "auto"
                if (messageComponent.InsertMessage.Equals("auto") && componentToRender != null)
                {
                    // The stored message goes back through this same Render, so it is written only
                    // if it is itself a MessageComponent. Clearing it afterwards means a later
                    // "auto" placeholder writes nothing unless a message is stored again.
                    Render(componentToRender, xmlWriter, screenReader, scriptDelegate);
                    // reset the stored inline message since we only need to render it once!
                    HtmlScreenRenderer.SetInlineMessage(null);
                }
                return;
            }

            if (!string.IsNullOrEmpty(messageComponent.Match) && !TemplateMatcher.Match(screenReader, messageComponent.Match))
            {
                return;
            }

            xmlWriter.WriteStartElement("div");
            HtmlScreenRenderer.InsertAttributes(messageComponent, xmlWriter,
               new string[] {
                    "component-element",
                    "ModernMessage",
                    style,
                });

            if (messageComponent.Title != null)
            {
                // render the title
                xmlWriter.WriteStartElement("div");
                // A null style (any type other than error, warning or information) still goes into
                // the class lists, so ConcatAttributes("MessageTitle", null) yields "MessageTitle
                // " with a trailing space.
                xmlWriter.WriteAttributeString("class", ConcatAttributes("MessageTitle", style));
                xmlWriter.WriteString(messageComponent.Title);
                xmlWriter.WriteEndElement();
            }

            // render the value
            xmlWriter.WriteStartElement("div");
            xmlWriter.WriteAttributeString("class", ConcatAttributes("MessageDescription", style));

            // if this message is copying it's value from the screen, we take the value
            //      from the screen, otherwise we take the 'value' attribute
            if (messageComponent.CopyValue != null)
            {
                var message = ScreenLocation.Parse(messageComponent.CopyValue);
                var text = screenReader.GetText(message, false);
                xmlWriter.WriteString(text);
            }
            else if (messageComponent.Value != null)
            {
                xmlWriter.WriteString(messageComponent.Value);
            }

            // When both CopyValue and Value are null, the description div is closed with no text.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

        }
        /// <summary>
        /// Maps the three known types to error, warn and info. Any other type gets null, which adds
        /// no class.
        /// </summary>
        private string SelectStyle(MessageComponent messageComponent)
        {
            var type = messageComponent.Type;
            switch (type)
            {
                case MessageComponent.MsgType.Error:
                    return "error";
                case MessageComponent.MsgType.Warning:
                    return "warn";
                case MessageComponent.MsgType.Information:
                    return "info";
                default:
                    return null;
            }
        }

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
