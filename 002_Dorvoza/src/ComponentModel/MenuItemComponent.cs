/*
 * A positioned menu entry that pairs a visible Label with a Value and carries separate style
 * classes for its chevron and its button. GetDisplayValue reports the Label, not the Value, and
 * does not use the screen reader. One constructor takes only a position; the other also fills
 * Value and Label. The protected copy constructor supplies CopyComponent and copies every settable
 * field except CustomFontSize.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class MenuItemComponent : Component, IHtmlTag, IDisplayValue
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernMenuItem"; } }
        public string ChevronStyleClass { get; set; }
        public string ButtonStyleClass { get; set; }

        public MenuItemComponent(int row, int col)
            : base(row, col)
        {
        }

        protected MenuItemComponent(MenuItemComponent menuItemComponent) : base(menuItemComponent.ScreenRow, menuItemComponent.ScreenCol)
        {
            Label = menuItemComponent.Label;
            Value = menuItemComponent.Value;
            Id = menuItemComponent.Id;
            StyleClass = menuItemComponent.StyleClass;
            Style = menuItemComponent.Style;

            ChevronStyleClass = menuItemComponent.ChevronStyleClass;
            ButtonStyleClass = menuItemComponent.ButtonStyleClass;
        }

        public override IComponent CopyComponent()
        {
            return new MenuItemComponent(this);
        }

        public string GetDisplayValue(ScreenReader screenReader)
        {
            return Label;
        }

        /// <summary>
        /// The item's value comes before its label in the argument order, which is the reverse of
        /// the order the properties are assigned.
        /// </summary>
        public MenuItemComponent(int startRow, int startCol, string itemValue, string itemLabel)
            : base(startRow, startCol)
        {
            Label = itemLabel;
            Value = itemValue;
        }
    }
}
