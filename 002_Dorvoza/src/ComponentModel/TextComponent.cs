using Dorvoza.Screen;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A <see cref="TextComponent "/> currently provides the ability to know what type of label is needed for the 
    /// html code generation for this component. If <see cref="CopyValue "/> is not an empty string, then this is most
    /// likely a data value for a <see cref="TextComponent"/> that was deemed to be a <see cref=" LabelComponent"/>.
    /// </summary>
    public class TextComponent : Component, IHtmlTag, IDisplayValue, IDynamicComponent
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TextComponent"/>.
        /// </summary>
        /// <param name="row">The screen row this component was generated from.</param>
        /// <param name="col">The screen column this component was generated from.</param>
        public TextComponent(int row, int col) : base(row, col) { }
        /// <summary>
        /// Copy constructor that create a copy of <see cref="TextComponent"/>.
        /// </summary>
        /// <param name="textComp">The text component to copy.</param>
        protected TextComponent(TextComponent textComp) : base(textComp.ScreenRow, textComp.ScreenCol)
        {
            // The copy has no parent. The caller is expected to set Parent, as the container copy
            // constructors do.
            Value = textComp.Value;
            CopyValue = textComp.CopyValue;
            Id = textComp.Id;
            Style = textComp.Style;
            StyleClass = textComp.StyleClass;
        }
        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            return new TextComponent(this);
        }
        #endregion
        /// <summary>
        /// The type of this label component.
        /// </summary>
        public TextType Type
        {
            get
            {
                // Whether CopyValue is empty is the only thing that decides the type. Value is
                // never checked, and this test matches the one used in ClassName.
                if (string.IsNullOrEmpty(CopyValue))
                {
                    // its a label
                    return TextType.DataLabel;
                }
                else
                {
                    return TextType.DataValue;
                }
            }
        }
        /// <summary>
        /// If the <see cref="Type"/> of the <see cref="TextComponent"/> is <see cref="TextType.DataValue"/>, then this is an data 
        /// value type <see cref="TextComponent"/> and therefore, its value will be in the <see cref="CopyValue"/> property, is not
        /// a <see cref="TextComponent"/> containing the data text that the screen coordinate is trying to display.
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// If the <see cref="Type"/> of the <see cref="TextComponent"/> is <see cref="TextType.DataValue"/>, then this is an data 
        /// value type <see cref="TextComponent"/>. This value contains the screen coordinate used to located the data text that this
        /// <see cref="TextComponent"/> is trying to display.
        /// </summary>
        public string CopyValue { get; set; }
        /// <summary>
        /// The length of the text that is being replaced.
        /// </summary>
        public int Length
        {
            // Returns the number between the last ":" and the last "]" in CopyValue. For example,
            // "a:12]" gives 12.
            get
            {
                // A null CopyValue, a missing ":" or "]", or text that is not a number all end in
                // the catch and return 0.
                try
                {
                    int startIndex = CopyValue.LastIndexOf(":") + 1;
                    int count = CopyValue.LastIndexOf("]") - startIndex;
                    string length = CopyValue.Substring(startIndex, count);
                    return int.Parse(length);
                }
                catch (System.Exception)
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// The string value of the screen coordinates this component was generated from.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Text: {0}", Value);
        }
        /// <summary>
        /// Gets the current value of this component. Values from <see cref="TextComponent"/>s will not change
        /// from their modern values, but data fields will be using the value of their underlying screen coordinates
        /// to build their display value. Therefore, if a <see cref="TextComponent"/> is a data field, the value returned here 
        /// will be pulled from the backend screen, if the screen hasn't changed from when this component was generated, and the screen
        /// with the component is active tab, it will return what it would in the legacy screen based on what the underlying
        /// screen data is.
        /// </summary>
        /// <param name="screenReader">The screenreader to use to retrieve the underlying screen value.</param>
        /// <returns>A <see cref="string"/> containing this components value.</returns>
        public string GetDisplayValue(ScreenReader screenReader)
        {
            // A data value is read from the screen every time it is asked for. Value is used only
            // when CopyValue is empty.
            if (!string.IsNullOrEmpty(CopyValue))
            {
                ScreenLocation location = ScreenLocation.Parse(CopyValue);
                if (location != null)
                {
                    return screenReader.GetText(location, false);
                }
                // When CopyValue cannot be parsed as a location, this returns null rather than
                // falling back to Value.
                return null;
            }
            return Value;
        }
        /// <summary>
        /// An Html tag id for this component. This id is assigned from the Control Name for the
        /// Screen Region this was generated from in Commander Reporting Services.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// A list of css classes for this component. This is from the auto generation rules for palette.
        /// </summary>
        public string StyleClass { get; set; }
        /// <summary>
        /// Inline css styles for this component. This is from the css properties defined on this 
        /// for that screen field in a transaction.
        /// </summary>
        public string Style { get; set; }
        /// <summary>
        /// The tag's custom font size, if any.
        /// </summary>
        public string CustomFontSize { get; set; }
        /// <summary>
        /// The class name of the tag. This is used by the html rules engine
        /// to extract the html gen. rules from the html ruleset 
        /// file. Contrary to the name, it is used as a "type" identifier.
        /// </summary>
        public string ClassName 
        { 
            get
            {
                // The rules engine uses this name to pick HTML rules, so it has to stay in step
                // with Type.
                if (string.IsNullOrEmpty(CopyValue))
                {
                    // its a label
                    return "ModernDataLabel";
                }
                else
                {
                    return "ModernDataValue";
                }
            } 
        }
        /// <summary>
        /// The type of <see cref="TextComponent"/>.
        /// </summary>
        public enum TextType
        {
            /// <summary>
            /// <see cref="TextComponent"/> with value inside of it.
            /// </summary>
            DataLabel,
            /// <summary>
            /// <see cref="TextComponent "/>with screen coordinates to read from.
            /// </summary>
            DataValue
        }
    }
}
