using System;
using System.Windows.Data;
using ICSharpCode.AvalonEdit.Document;

namespace Cyvivia.Classes.Converters
{
    /*
     * This converter is needed to translate between the universal html string format used with the Resource scripts object
     * and a text document that Avalon Edit works with under the covers.
     */
    public class StringToTextDocumentConverter : IValueConverter
    {
        /// <summary>
        /// A null source still yields an empty document, so the editor is never bound to null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var text = new TextDocument();
            if (value == null)
                return text;
            // A non-string value gives null text through the as-cast.
            text.Text = value as string;
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a TextDocument converts back to null.
            var document = value as TextDocument;
            if (document == null)
                return null;
            return document.Text;
        }
    }
}
