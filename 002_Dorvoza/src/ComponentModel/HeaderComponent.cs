/*
 * A title component at a screen position whose display text is its own stored Value; nothing is
 * read from the screen. CopyComponent goes through the copy constructor, which carries over the
 * position, Value, Id and style fields.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class HeaderComponent : Component, IHtmlTag, IDisplayValue
    {
        public HeaderComponent(int row, int col)
            : base(row, col)
        {
        }

        protected HeaderComponent(HeaderComponent headerComp) : base(headerComp.ScreenRow, headerComp.ScreenCol)
        {
            Value = headerComp.Value;
            Id = headerComp.Id;
            StyleClass = headerComp.StyleClass;
            Style = headerComp.Style;
        }

        public override IComponent CopyComponent()
        {
            return new HeaderComponent(this);
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return string.Format("HeaderText: {0}", Value);
        }

        /// <summary>
        /// The screen reader is not used; the text comes only from Value.
        /// </summary>
        public string GetDisplayValue(ScreenReader screenReader)
        {
            return Value;
        }

        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernTitle"; } }
    }
}
