/*
 * A banner logo with an image name, image reference, title and a suppression flag, always placed
 * at (-1, -1) rather than at a screen location. Its copy constructor carries the image, title,
 * flag and style fields into a new instance for CopyComponent. ListComponentContainer keeps a
 * leading logo first in AddFirst and refuses another one through IsAllowed.
 */
namespace Dorvoza.ComponentModel
{
    public class LogoComponent : Component, IHtmlTag
    {
        public LogoComponent()
            : base(-1, -1)
        {
            IsSuppressed = false;
        }

        protected LogoComponent(LogoComponent logoComp)
            : base(-1, -1)
        {
            ImageName = logoComp.ImageName;
            ImageRef = logoComp.ImageRef;
            Title = logoComp.Title;
            IsSuppressed = logoComp.IsSuppressed;

            Id = logoComp.Id;
            StyleClass = logoComp.StyleClass;
            Style = logoComp.Style;
        }

        public override IComponent CopyComponent()
        {
            return new LogoComponent(this);
        }

        public string ImageName { get; set; }
        public string ImageRef { get; set; }
        public string Title { get; set; }
        public bool IsSuppressed { get; set; }
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernBanner"; } }

        public override string ToString()
        {
            return string.Format("Logo: {0} {1}", ImageRef, Title);
        }
    }
}
