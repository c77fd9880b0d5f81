/*
 * Turns a button component into HTML: an outer div with the component's attributes and an optional
 * onclick, then an img when the button has a Source, and a text part when it has a Value. Render
 * works out both flags first from Source and Value. RenderDiv then writes the wrapper and calls
 * RenderImage before RenderInput. The order matters because RenderInput can set the button's
 * Source to null, which changes the component itself for any later use. This render still uses the
 * flags worked out before that change.
 */
using System;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.TE.Util;

namespace Dorvoza.Render
{
    internal class ButtonRenderer : IComponentRenderer
    {
        /// <summary>
        /// Writes nothing unless the caller found a non-empty Source. renderInput only decides the
        /// bottom padding: an image-only button (empty Value) gets padding-bottom: 0.75rem.
        /// </summary>
        private void RenderImage(ButtonComponent button, XmlWriter xmlWriter, bool renderImage, bool renderInput)
        {
            if (!renderImage)
            {
                return;
            }

            xmlWriter.WriteStartElement("img");
            xmlWriter.WriteAttributeString("src", button.Source);
            xmlWriter.WriteAttributeString("class", "InsideImage ButtonImage");

            // Add bottom padding when there is no input below the image
            if (!renderInput)
            {
                xmlWriter.WriteAttributeString("style", "padding-bottom: 0.75rem;");
            }
            xmlWriter.WriteEndElement();
        }
        private void RenderInput(ButtonComponent button, XmlWriter xmlWriter, bool renderInput)
        {
            if (!renderInput)
            {
                return;
            }

            //check if there is an image involved or a dynamic value
            if (!string.IsNullOrEmpty(button.Source) && !button.Source.Contains("{"))
            {
                // A Source with no '{' keeps its img, so the value is written as a header-styled
                // div rather than an input. The div is built from a HeaderComponent at the
                // button's screen position and style. Value is never empty here, because
                // renderInput was true.
                var displayComp = new HeaderComponent(button.ScreenRow, button.ScreenCol);
                displayComp.Style = button.Style;

                xmlWriter.WriteStartElement("div");
                HtmlScreenRenderer.InsertAttributes(displayComp, xmlWriter, new[] {
                    "component-element",
                    "ModernTitle",
                    "Tableable",
                    "Footerable"
                    });

                if (button.Value != null)
                {
                    xmlWriter.WriteAttributeString("value", button.Value);
                    xmlWriter.WriteString(button.Value);
                }
                xmlWriter.WriteEndElement();
                return;
            }
            // We don't need to render  img tags. Just remove them so that no one will notice the button - picture relation
            button.Source = null;
            // Reached when Source is empty or contains '{'. A Source such as "{x}" has already
            // produced its img, is nulled only after that, and the value becomes an input whose
            // class joins ButtonStyleClass and WhoAmI.
            xmlWriter.WriteStartElement("input");
            xmlWriter.WriteAttributeString("type", button.Type);
            xmlWriter.WriteAttributeString("class", HtmlScreenRenderer.ConcatAttributes(button.ButtonStyleClass, button.WhoAmI));
            if (!string.IsNullOrEmpty(button.Value))
            {
                xmlWriter.WriteAttributeString("value", button.Value);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Removes the first occurrence of what, plus everything up to and including the next ';'.
        /// Example: "text-align" in "color:red;text-align:center;width:10%" is found at index 10
        /// and the ';' at 27, so 18 characters go and "color:red;width:10%" is left. With no match,
        /// or no ';' after it, the string comes back unchanged.
        /// </summary>
        private string RemoveInfoAbout(string what, string from)
        {
            var index = from.IndexOf(what);
            if (-1 != index)
            {
                var indexOfEnd = from.IndexOf(";", index);
                if (-1 != indexOfEnd)
                {
                    from = from.Remove(index, indexOfEnd - index + 1);
                    return from;
                }
            }

            return from;
        }
        private void RenderDiv(ButtonComponent button, XmlWriter xmlWriter, bool renderImage, bool renderInput)
        {
            xmlWriter.WriteStartElement("div");

            if (!string.IsNullOrEmpty(button.Source))
            {
                // The attributes come from a copy with text-align removed, so the button's own
                // Style keeps its text-align for later renders.
                var copyBtn = button.CopyComponent() as ButtonComponent;
                if (!string.IsNullOrEmpty(copyBtn.Style))
                {
                    copyBtn.Style = RemoveInfoAbout("text-align", copyBtn.Style);
                }
                HtmlScreenRenderer.InsertAttributes(copyBtn, xmlWriter, new[] {
                    "component-element",
                    button.ClassName,
                    "Spannable",
                    "Tableable",
                    "Footerable"
                    });
            }
            else
            {
                HtmlScreenRenderer.InsertAttributes(button, xmlWriter, new[] {
                    "component-element",
                    button.ClassName,
                    "Spannable",
                    "Tableable",
                    "Footerable"
                    });
            }

            if (button.OnClick != null)
            {
                // OnClick is JavaScript-string encoded before it goes inside the single-quoted
                // buttonAction argument.
                var safeValue = JavaScriptUtil.EncodeJsString(button.OnClick, false, false);
                xmlWriter.WriteAttributeString("onclick", $"Velocity.buttonAction('{safeValue}')");
            }

            RenderImage(button, xmlWriter, renderImage, renderInput);
            RenderInput(button, xmlWriter, renderInput);

            xmlWriter.WriteEndElement();
        }

        public void Render(IComponent component, XmlWriter xmlWriter, ScreenReader screenReader,
            EvaluateJavaScriptDelegate scriptDelegate)
        {
            var button = component as ButtonComponent;
            if (button == null)
            {
                return;
            }

            var shouldRenderImage = !string.IsNullOrEmpty(button.Source);
            var shouldRenderInput = !string.IsNullOrEmpty(button.Value);

            RenderDiv(button, xmlWriter, shouldRenderImage, shouldRenderInput);
        }
    }
}
