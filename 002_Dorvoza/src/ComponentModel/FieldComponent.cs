/*
 * Represents an input field placed at a screen row and column and tied to a screen location
 * through its CopyValue string. The constructor builds an Id from the position and points
 * CopyValue at the 1-based form of that same position. GetDisplayValue parses CopyValue into a
 * ScreenLocation and reads text from the ScreenReader there. Length pulls the size number back out
 * of a CopyValue written as "[row,col:size]". The protected copy constructor supplies
 * CopyComponent.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class FieldComponent : Component, IHtmlTag, IDisplayValue, IDynamicComponent
    {
        public FieldComponent(int row, int col)
            : base(row, col)
        {
            SetupDefaults(row, col);
        }

        /// <summary>
        /// Copies the source's Id and CopyValue as they are rather than rebuilding them from the
        /// position, so a copy points at the same screen text.
        /// </summary>
        protected FieldComponent(FieldComponent fieldComp)
            : base(fieldComp.ScreenRow, fieldComp.ScreenCol)
        {
            Type = fieldComp.Type;
            Value = fieldComp.Value;
            Id = fieldComp.Id;
            StyleClass = fieldComp.StyleClass;
            Style = fieldComp.Style;
            Accept = fieldComp.Accept;
            MaxLength = fieldComp.MaxLength;
            CopyValue = fieldComp.CopyValue;

            KeyboardPortrait = fieldComp.KeyboardPortrait;
            KeyboardLandscape = fieldComp.KeyboardLandscape;
            KeyboardDisplay = fieldComp.KeyboardDisplay;
            OnFocus = fieldComp.OnFocus;
            OnBlur = fieldComp.OnBlur;
        }

        public override IComponent CopyComponent()
        {
            return new FieldComponent(this);
        }
        //input
        public string Type { get; set; }

        public string Value { get; set; }
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernInputField"; } }
        public string Accept { get; set; }
        public string MaxLength { get; set; }
        public string CopyValue { get; set; }
        /// <summary>
        /// Reads the digits between the last colon and the last closing bracket. For "[3,5:10]", s
        /// is 5 and e is 7 - 5 = 2, which gives "10". A null CopyValue, or the default sizeless
        /// "[3,5]" form, makes the parse fail and returns 0.
        /// </summary>
        public int Length
        {
            get
            {
                try
                {
                    int s = CopyValue.LastIndexOf(":") + 1;
                    int e = CopyValue.LastIndexOf("]") - s;
                    return int.Parse(CopyValue.Substring(s, e));
                }
                catch (System.Exception)
                {
                    return 0;
                }

            }
        }
        public string KeyboardPortrait { get; set; }
        public string KeyboardLandscape { get; set; }
        public string KeyboardDisplay { get; set; }
        public string OnFocus { get; set; }
        public string OnBlur { get; set; }

        /// <summary>
        /// These are the values meant for KeyboardDisplay; nothing in this class checks that the
        /// property holds one of them.
        /// </summary>
        public const string KeyboardDisplayBlankValue = "";
        public const string KeyboardDisplayShow = "show";
        public const string KeyboardDisplayHide = "hide";
        public const string KeyboardDisplayDisable = "disable";

        void SetupDefaults(int row, int col)
        {
            // something to uniquely identify so it can be pulled out in MVC by the lenght and index??
            this.Id = string.Format("input-{0}{1}", row.ToString("X4"), col.ToString("X4"));

            // make the copy value point to this location by default
            // add 1 to row and col because a 0 on the screen is 1 on the actual location
            this.CopyValue = FormatCopyValue(row + 1, col + 1, -1);
        }

        /// <summary>
        /// A negative size gives "[row,col]". Zero or more gives "[row,col:size]", so (4, 7, 12)
        /// gives "[4,7:12]", which Length reads back as 12.
        /// </summary>
        public static string FormatCopyValue(int row, int col, int size)
        {
            string value = "";
            if (size < 0)
            {
                value = string.Format("[{0},{1}]", row, col);
            }
            else
            {
                value = string.Format("[{0},{1}:{2}]", row, col, size);
            }
            return value;
        }

        /// <summary>
        /// Returns null when CopyValue does not parse into a location; otherwise it returns the
        /// screen text found at that location.
        /// </summary>
        public string GetDisplayValue(ScreenReader screenReader)
        {
            ScreenLocation screenLocation = ScreenLocation.Parse(CopyValue);
            if (screenLocation != null)
            {
                return screenReader.GetText(screenLocation, false);
            }

            return null;
        }
    }
}
