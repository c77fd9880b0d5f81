/*
 * An image component whose display value comes either from the screen or from a fixed Source. When
 * CopyValue is set, GetDisplayValue parses it into a ScreenLocation and reads that text through
 * the ScreenReader. When CopyValue is null or empty, it returns Source instead. Length extracts a
 * size from CopyValue the same way FieldComponent does.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class ImageComponent : Component, IHtmlTag, IDisplayValue, IDynamicComponent
    {
        public ImageComponent(int row, int col)
            : base(row, col)
        {
        }

        protected ImageComponent(ImageComponent imageComp)
            : base(imageComp.ScreenRow, imageComp.ScreenCol)
        {
            //Copy Data over
            Source = imageComp.Source;
            CopyValue = imageComp.CopyValue;

            Id = imageComp.Id;
            StyleClass = imageComp.StyleClass;
            Style = imageComp.Style;
        }

        public override IComponent CopyComponent()
        {
            return new ImageComponent(this);
        }

        /// <summary>
        /// A non-empty CopyValue that fails to parse gives null, not Source.
        /// </summary>
        public string GetDisplayValue(ScreenReader screenReader)
        {
            if (!string.IsNullOrEmpty(CopyValue))
            {
                ScreenLocation screenLocation = ScreenLocation.Parse(CopyValue);
                if (screenLocation != null)
                {
                    return screenReader.GetText(screenLocation, false);
                }
            }
            else
            {
                return Source;
            }

            return null;
        }

        public string CopyValue { get; set; }
        /// <summary>
        /// Takes the digits between the last colon and the last bracket, so "[2,4:8]" gives 8. A
        /// null or sizeless CopyValue gives 0.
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
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernImage"; } }
    }
}
