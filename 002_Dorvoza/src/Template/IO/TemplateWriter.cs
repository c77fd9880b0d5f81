using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.Template;

namespace Dorvoza.Template.IO
{
	/// <summary>
	/// Serialises screen templates to indented XML, either a whole set grouped by screen group or a
	/// single screen template with its nested components.
	/// </summary>
	public class TemplateWriter
	{
		// Methods

		public void WriteTemplates(Stream stream, Templates templates)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// Disposing the writer flushes everything buffered into the stream; with default
			// settings the stream itself stays open for the caller.
			using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
				writer.WriteStartDocument();

				// The root records the set's version and next auto number so they come back with
				// the groups when the file is read again.
				writer.WriteStartElement("templates");
				writer.WriteAttributeString("version", templates.Version.ToString());

				writer.WriteAttributeString("next-auto-number", templates.NextAutoNumber.ToString());

				// Write each of the screen groups.
				foreach (ScreenGroup group in templates) {
					writer.WriteStartElement("screen-group");
					writer.WriteAttributeString("name", group.Name);

					// Loop through the screen templates, writing each one.
					foreach (ScreenTemplate screenTemplate in group) this.WriteComponent(screenTemplate, writer);

					// Close the screen-group element.
					writer.WriteEndElement();
				}

				// Close templates.
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		/// <summary>
		/// Writes one screen template as the document root, with no templates wrapper and no
		/// version or next-auto-number attributes.
		/// </summary>
		public void WriteTemplate(Stream stream, ScreenTemplate screenTemplate)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
				writer.WriteStartDocument();
				WriteComponent(screenTemplate, writer);
				writer.WriteEndDocument();
			}
		}

		/// <summary>
		/// Each branch opens exactly one element and adds only attributes, so the single closing
		/// call at the end matches it. Children are written only after all attributes, because
		/// XmlWriter rejects attributes once a child element has started.
		/// </summary>
		private void WriteComponent(IComponent component, XmlWriter writer)
		{
			if (component is ScreenTemplate) {
				// Write the start of this screen element
				var screenTemplate = component as ScreenTemplate;
				writer.WriteStartElement("screen-template");
				writer.WriteAttributeString("name", screenTemplate.Name);

				// Write the match attribute
				writer.WriteAttributeString("match", screenTemplate.Match);

				// Write the on-enter attribute
				if (!string.IsNullOrEmpty(screenTemplate.OnEnter)) writer.WriteAttributeString("on-enter", screenTemplate.OnEnter);

				// Write the on-exit attribute
				if (!string.IsNullOrEmpty(screenTemplate.OnExit)) writer.WriteAttributeString("on-exit", screenTemplate.OnExit);
			} else if (component is FieldComponent) {
				// Write the start of this textbox element
				var fieldComponent = component as FieldComponent;
				writer.WriteStartElement("input-field");
				// Screen positions are held zero-based but written one-based, so ScreenRow 0 and
				// ScreenCol 4 become start-row "1" and start-column "5". Every positioned element
				// below uses the same shift.
				writer.WriteAttributeString("start-row", Convert.ToString(fieldComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(fieldComponent.ScreenCol + 1));

				// Write the OnFocus attribute
				if (!string.IsNullOrEmpty(fieldComponent.OnFocus)) writer.WriteAttributeString("on-focus", fieldComponent.OnFocus);

				// Write the OnBlur attribute
				if (!string.IsNullOrEmpty(fieldComponent.OnBlur)) writer.WriteAttributeString("on-blur", fieldComponent.OnBlur);

				// Write the Accept attribute
				if (!string.IsNullOrEmpty(fieldComponent.Accept)) writer.WriteAttributeString("accept", fieldComponent.Accept);

				// Write the maxlength attribute
				if (!string.IsNullOrEmpty(fieldComponent.MaxLength)) writer.WriteAttributeString("max-length", fieldComponent.MaxLength);

				// Write the CopyValue attribute
				if (!string.IsNullOrEmpty(fieldComponent.CopyValue)) writer.WriteAttributeString("copy-value", fieldComponent.CopyValue);

				// Write the Keyboard Portrait attribute
				if (!string.IsNullOrEmpty(fieldComponent.KeyboardPortrait)) writer.WriteAttributeString("keyboard-portrait", fieldComponent.KeyboardPortrait);

				// Write the Keyboard Landscape attribute
				if (!string.IsNullOrEmpty(fieldComponent.KeyboardLandscape)) writer.WriteAttributeString("keyboard-landscape", fieldComponent.KeyboardLandscape);

				// Write the Keyboard Display attribute
				if (!string.IsNullOrEmpty(fieldComponent.KeyboardDisplay)) writer.WriteAttributeString("keyboard-display", fieldComponent.KeyboardDisplay);
			} else if (component is TextComponent) {
				// Write the start of this text element
				var textComponent = component as TextComponent;
				writer.WriteStartElement("display-text");
				writer.WriteAttributeString("start-row", Convert.ToString(textComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(textComponent.ScreenCol + 1));

				// Write the Value attribute
				if (!string.IsNullOrEmpty(textComponent.Value)) writer.WriteAttributeString("value", textComponent.Value);

				// Write the CopyValue attribute
				if (!string.IsNullOrEmpty(textComponent.CopyValue)) writer.WriteAttributeString("copy-value", textComponent.CopyValue);
			} else if (component is ShortcutComponent) {
				// Write the start of this shortcut element
				var shortcutComponent = component as ShortcutComponent;
				writer.WriteStartElement("shortcut-item");
				writer.WriteAttributeString("start-row", Convert.ToString(shortcutComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(shortcutComponent.ScreenCol + 1));

				// Write the ishide attribute
				writer.WriteAttributeString("ishide", Convert.ToString(shortcutComponent.IsHide));

				// Write the isglobal attribute
				writer.WriteAttributeString("isglobal", Convert.ToString(shortcutComponent.IsGlobal));

				// Write the Key attribute
				if (!string.IsNullOrEmpty(shortcutComponent.Key)) writer.WriteAttributeString("key", shortcutComponent.Key);

				// Write the Label attribute
				if (!string.IsNullOrEmpty(shortcutComponent.Label)) writer.WriteAttributeString("label", shortcutComponent.Label);

				// Write the IsVoiceEnabled attribute
				writer.WriteAttributeString("isvoiceenabled", Convert.ToString(shortcutComponent.IsVoiceEnabled));

				// Write the VoiceRecognitionPhrase attribute
				if (!string.IsNullOrWhiteSpace(shortcutComponent.VoiceRecognitionPhrase)) writer.WriteAttributeString("voicephrase", shortcutComponent.VoiceRecognitionPhrase);
			} else if (component is ContextMenu) {
				// Write the start of this context menu element
				writer.WriteStartElement("context-menu");
			} else if (component is MenuItemComponent) {
				// Write the start of this menu item element
				var menuItemComponent = component as MenuItemComponent;
				writer.WriteStartElement("menu-item");
				writer.WriteAttributeString("start-row", Convert.ToString(menuItemComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(menuItemComponent.ScreenCol + 1));

				// Write the Label attribute
				if (!string.IsNullOrEmpty(menuItemComponent.Label)) writer.WriteAttributeString("label", menuItemComponent.Label);

				// Write the Value attribute
				if (!string.IsNullOrEmpty(menuItemComponent.Value)) writer.WriteAttributeString("value", menuItemComponent.Value);

				// Write the Chevron Class attribute
				if (!string.IsNullOrEmpty(menuItemComponent.ChevronStyleClass)) writer.WriteAttributeString("chevron-class", menuItemComponent.ChevronStyleClass);

				// Write the Button Class attribute
				if (!string.IsNullOrEmpty(menuItemComponent.ButtonStyleClass)) writer.WriteAttributeString("button-class", menuItemComponent.ButtonStyleClass);
			} else if (component is ButtonComponent) {
				// Write the start of this button element
				var buttonComponent = component as ButtonComponent;
				writer.WriteStartElement("button");
				writer.WriteAttributeString("start-row", Convert.ToString(buttonComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(buttonComponent.ScreenCol + 1));

				// Write the Value attribute
				if (!string.IsNullOrEmpty(buttonComponent.Value)) writer.WriteAttributeString("value", buttonComponent.Value);

				// Write the on-click attribute
				if (!string.IsNullOrEmpty(buttonComponent.OnClick)) writer.WriteAttributeString("on-click", buttonComponent.OnClick);

				// Write the Button Class attribute
				if (!string.IsNullOrEmpty(buttonComponent.ButtonStyleClass)) writer.WriteAttributeString("button-class", buttonComponent.ButtonStyleClass);

				// Write the ImageRef attribute
				if (!string.IsNullOrEmpty(buttonComponent.Source)) writer.WriteAttributeString("image-ref", buttonComponent.Source);
			} else if (component is Layout) {
				// Write the start of this layout element
				writer.WriteStartElement("layout-block");
			} else if (component is MessageComponent) {
				// Write the start of the inline message element
				var inlineMessageComponent = component as MessageComponent;
				writer.WriteStartElement("inline-message");
				writer.WriteAttributeString("start-row", Convert.ToString(inlineMessageComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(inlineMessageComponent.ScreenCol + 1));

				// Write InsertMessage attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.InsertMessage)) writer.WriteAttributeString("insert-message", inlineMessageComponent.InsertMessage);

				// Write Match attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.Match)) writer.WriteAttributeString("match", inlineMessageComponent.Match);

				// Write Title attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.Title)) writer.WriteAttributeString("title", inlineMessageComponent.Title);

				// Write Value attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.Value)) writer.WriteAttributeString("value", inlineMessageComponent.Value);

				// Write CopyValue attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.CopyValue)) writer.WriteAttributeString("copy-value", inlineMessageComponent.CopyValue);

				// Write ReturnKey attribute
				if (!string.IsNullOrEmpty(inlineMessageComponent.ReturnKey)) writer.WriteAttributeString("return-key", inlineMessageComponent.ReturnKey);

				// Write Type attribute
				string type = null;
				// Only the Error, Information and Warning values produce a type attribute; any
				// other value leaves it out.
				if (inlineMessageComponent.Type == MessageComponent.MsgType.Error)
					type = "Error";
				else if (inlineMessageComponent.Type == MessageComponent.MsgType.Information) type = "Information";
				else if (inlineMessageComponent.Type == MessageComponent.MsgType.Warning) type = "Warning";
				if (type != null) writer.WriteAttributeString("type", type);
			} else if (component is HeaderComponent) {
				// Write the start of this header element
				var headerComponent = component as HeaderComponent;
				writer.WriteStartElement("header");
				writer.WriteAttributeString("start-row", Convert.ToString(headerComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(headerComponent.ScreenCol + 1));

				// Write the Value attribute
				if (!string.IsNullOrEmpty(headerComponent.Value)) writer.WriteAttributeString("value", headerComponent.Value);
			} else if (component is FooterComponent) {
				// Write the start of the footer element
				writer.WriteStartElement("footer");
			} else if (component is LogoComponent) {
				// Write the start of this logo element
				var logoComponent = component as LogoComponent;
				// The suppressed flag is stored under the same "ishide" name the shortcut element
				// uses.
				writer.WriteStartElement("logo");

				// Write the suppressed attribute
				writer.WriteAttributeString("ishide", Convert.ToString(logoComponent.IsSuppressed));

				// Write the Title attribute
				if (!string.IsNullOrEmpty(logoComponent.Title)) writer.WriteAttributeString("title", logoComponent.Title);

				// Write the ImageName attribute
				if (!string.IsNullOrEmpty(logoComponent.ImageName)) writer.WriteAttributeString("image-name", logoComponent.ImageName);

				// Write the ImageRef attribute
				if (!string.IsNullOrEmpty(logoComponent.ImageRef)) writer.WriteAttributeString("image-ref", logoComponent.ImageRef);
			} else if (component is NextPage) {
				// Write the start of this next-page element
				var nextPage = component as NextPage;
				writer.WriteStartElement("next-page");
				writer.WriteAttributeString("start-row", Convert.ToString(nextPage.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(nextPage.ScreenCol + 1));

				// Write the label text
				if (!string.IsNullOrEmpty(nextPage.Label)) writer.WriteAttributeString("label", nextPage.Label);
			} else if (component is SpanGroup) {
				// This element doesn't supposed any properties so just output it.
				writer.WriteStartElement("span-group");
			} else if (component is TableComponent) {
				var tableComponent = component as TableComponent;
				// A table has no screen position; its layout comes from the counts, width and
				// column widths.
				writer.WriteStartElement("table");

				// Write the number of columns in this table.
				writer.WriteAttributeString("column-count", Convert.ToString(tableComponent.ColumnCount));

				// Write the number of rows in this table.
				writer.WriteAttributeString("row-count", Convert.ToString(tableComponent.RowCount));

				// Write whether or not to display alternating row colors
				writer.WriteAttributeString("alt-row-color", Convert.ToString(tableComponent.AlternatingRowColor));

				// Write the table width
				writer.WriteAttributeString("table-width", Convert.ToString(tableComponent.Width, CultureInfo.InvariantCulture));

				// Write the optional attributes for dynamic tables
				if (tableComponent.IsDynamic) {
					// Write whether or not it is a dynamic table
					writer.WriteAttributeString("is-dynamic", Convert.ToString(tableComponent.IsDynamic));

					// Write the Commands
					writer.WriteAttributeString("select-cmd", Convert.ToString(tableComponent.SelectCommand));
					// Convert.ToString turns a null command into an empty string, so these
					// attributes are always present on dynamic tables.
					writer.WriteAttributeString("up-cmd", Convert.ToString(tableComponent.NavigateUpCommand));
					writer.WriteAttributeString("down-cmd", Convert.ToString(tableComponent.NavigateDownCommand));
				}

				// Write table column preferred widths (0 means equal widths)
				this.WriteTableColumnWidths(writer, tableComponent);
			} else if (component is ImageComponent) {
				var imageComponent = component as ImageComponent;
				writer.WriteStartElement("image");

				// Write the starting position
				writer.WriteAttributeString("start-row", Convert.ToString(imageComponent.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(imageComponent.ScreenCol + 1));

				// Write the source image to display
				if (!string.IsNullOrEmpty(imageComponent.Source)) writer.WriteAttributeString("image-ref", imageComponent.Source);

				// Write the copy value
				if (!string.IsNullOrEmpty(imageComponent.CopyValue)) writer.WriteAttributeString("copy-value", imageComponent.CopyValue);
			} else if (component is EmptyComponent) {
				// Write the start of this empty element 
				writer.WriteStartElement("empty");
			} else if (component is Prompt) {
				var prompt = component as Prompt;
				writer.WriteStartElement("prompt");
				writer.WriteAttributeString("start-row", Convert.ToString(prompt.ScreenRow + 1));
				writer.WriteAttributeString("start-column", Convert.ToString(prompt.ScreenCol + 1));
				// Unlike most other elements, the prompt value is written even when empty.
				writer.WriteAttributeString("value", prompt.Value);
			} else if (component is Workflow) {
				// Write the start of the workflow component
				writer.WriteStartElement("workflow");
			} else if (component is WorkflowAction) {
				// WriteWorkflowAction opens the workflow-action element and leaves it open; the
				// closing call at the end of this method closes it.
				this.WriteWorkflowAction(component as WorkflowAction, writer);
			} else {
				writer.WriteStartElement("unknown-element");
				writer.WriteAttributeString("name", component.GetType().Name);
				throw new NotImplementedException();
			}

			// The html attributes come after the type-specific ones and before any children, so
			// they still land on the element just opened.
			if (component is IHtmlTag) {
				// Write the styleclass, id and style attributes
				var tag = component as IHtmlTag;
				if (!string.IsNullOrEmpty(tag.Id)) writer.WriteAttributeString("html-id", tag.Id);

				if (!string.IsNullOrEmpty(tag.StyleClass)) writer.WriteAttributeString("html-class", tag.StyleClass);

				if (!string.IsNullOrEmpty(tag.Style)) writer.WriteAttributeString("html-style", tag.Style);
			}

			if (component is ListComponentContainer) {
				// Children are written recursively in container order, each nested inside this
				// element before it is closed.
				foreach (IComponent childComponent in component as ListComponentContainer) this.WriteComponent(childComponent, writer);
			}

			// table components take children components
			if (component is GridComponentContainer) {
				// Grid children are written in the order the container enumerates them, nested
				// inside the table element.
				foreach (IComponent childComponent in component as GridComponentContainer) this.WriteComponent(childComponent, writer);
			}

			// output the closing tag
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the common action attributes, then hands off to the subtype writer. The element
		/// stays open for the caller.
		/// </summary>
		private void WriteWorkflowAction(WorkflowAction action, XmlWriter writer)
		{
			// Start the element and write the type attribute
			writer.WriteStartElement("workflow-action");
			// The type attribute is written unconditionally, even when it is empty.
			writer.WriteAttributeString("type", action.Type);

			// Write the run script attribute
			if (!string.IsNullOrEmpty(action.RunScript)) writer.WriteAttributeString("run-script", action.RunScript);

			// Write the scan send text attribute
			if (!string.IsNullOrEmpty(action.SendText)) writer.WriteAttributeString("send-text", action.SendText);

			// Write the specific workflow actions attributes
			if (action is SpeakWorkflowAction) {
				this.WriteSpeakWorkflowAction(action as SpeakWorkflowAction, writer);
				// Returning here leaves the element open; only WriteComponent closes it.
				return;
			} else if (action is ListenWorkflowAction) {
				this.WriteListenWorkflowAction(action as ListenWorkflowAction, writer);
				return;
			}
		}

		private void WriteSpeakWorkflowAction(SpeakWorkflowAction action, XmlWriter writer)
		{
		}

		private void WriteListenWorkflowAction(ListenWorkflowAction action, XmlWriter writer)
		{
			// Write the listen event attributes
			if (!string.IsNullOrWhiteSpace(action.OnListenStarted)) writer.WriteAttributeString("listen-started", action.OnListenStarted);

			if (!string.IsNullOrWhiteSpace(action.OnListenFinished)) writer.WriteAttributeString("listen-finished", action.OnListenFinished);

			// Write the grammars
			if (action.Grammars.Count > 0) {
				// Grammars become child elements, so both listen attributes must be written before
				// this loop.
				foreach (var grammar in action.Grammars) {
					// Blank grammars are dropped, so a list of "yes", " " and "no" writes only two
					// workflow-grammar elements.
					if (!string.IsNullOrWhiteSpace(grammar)) {
						writer.WriteStartElement("workflow-grammar");
						writer.WriteAttributeString("value", grammar);
						writer.WriteEndElement();
					}
				}
			}
		}

		/// <summary>
		/// Writes the preferred column widths as one comma-separated attribute. A width of 0 means
		/// equal widths.
		/// </summary>
		private void WriteTableColumnWidths(XmlWriter writer, TableComponent table)
		{
			// With no writer or table the attribute is left out entirely rather than written
			// empty.
			if (writer == null || table == null) return;

			// Create the column widths string by concatenating the individual column widths
			var columnWidths = "";
			// Widths 30, 20.5 and 49.5 build "30,20.5,49.5," here, and the trailing comma is
			// trimmed below. An empty list writes an empty attribute.
			foreach (var columnWidth in table.ColumnWidths) {
				// Invariant culture stops a locale's decimal comma from being confused with the
				// list separator.
				var widthStr = Convert.ToString(columnWidth, CultureInfo.InvariantCulture);
				columnWidths += widthStr + ",";
			}

			// Remove the last comma from the string
			columnWidths = columnWidths.TrimEnd(new[] {','});

			// Finally write it to the file
			writer.WriteAttributeString("table-column-widths", columnWidths);
		}
	}
}
