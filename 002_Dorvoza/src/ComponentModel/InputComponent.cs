/*
 * Abstract base for HTML-style input controls placed at a screen position. The constructor stores
 * the value and the click handler, then turns the InputType enum into a lower-case type string.
 * Subclasses name themselves through WhoAmI, and ClassName appends "Div" to that name.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public abstract class InputComponent : Component, IHtmlTag
    {
        //input
        public enum InputType { BUTTON, CHECKBOX, PASSWORD, RADIO, SUBMIT, TEXT, COLOR, DATE, DATETIME, DATETIME_LOCAL, EMAIL, MONTH, NUMBER, RANGE, SEARCH, TEL, TIME, URL, WEEK }

        public InputComponent(int row, int col, string value, string onClick, InputType type)
            : base(row, col)
        {
            this.Value = value;
            this.OnClick = onClick;
            SetInputType(type);
        }

        public string Type { get; private set; }
        public string OnClick { get; set; }
        public string Value { get; set; }
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return WhoAmI + "Div"; } }
        public abstract string WhoAmI { get; }


        public void SetInputType(InputType type)
        {
            // DATETIME_LOCAL becomes "datetime_local"; the underscore is kept.
            this.Type = type.ToString().ToLower();
        }
    }
}
