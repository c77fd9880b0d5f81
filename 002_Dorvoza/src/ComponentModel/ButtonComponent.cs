/*
 * A button input component that adds a button style class and a custom font size to
 * InputComponent. CopyComponent builds the copy through the protected copy constructor, and the
 * display value is simply the button's Value.
 */
using Dorvoza.Screen;

namespace Dorvoza.ComponentModel
{
    public class ButtonComponent : InputComponent, IHtmlTag, Dorvoza.ComponentModel.IDisplayValue
    {
        public string ButtonStyleClass { get; set; }

        public string CustomFontSize { get; set; }

        public override string WhoAmI
        {
            get { return "ModernButton"; }
        }

        public ButtonComponent( int row, int col )
            : base( row, col, "", "", InputType.BUTTON )
        { }

        /// <summary>
        /// Copies every settable property, including Id and Source. Component.Duplicate therefore
        /// overwrites Id after calling CopyComponent to give the copy its new identity.
        /// </summary>
        protected ButtonComponent( ButtonComponent buttonComp )
            : base( buttonComp.ScreenRow, buttonComp.ScreenCol, buttonComp.Value, buttonComp.OnClick, InputType.BUTTON )
        {
            ButtonStyleClass = buttonComp.ButtonStyleClass;
            CustomFontSize = buttonComp.CustomFontSize;
            Style = buttonComp.Style;
            StyleClass = buttonComp.StyleClass;
            Value = buttonComp.Value;
            OnClick = buttonComp.OnClick;
            Id = buttonComp.Id;
            Source = buttonComp.Source;
        }

        public ButtonComponent( int row, int col, string value, string onClick, InputType type = InputType.BUTTON )
            : base( row, col, value, onClick, type )
        { }

        public override IComponent CopyComponent()
        {
            return new ButtonComponent( this );
        }

        public string GetDisplayValue( ScreenReader screenReader )
        {
            return Value;
        }
    }
}
