/*
 * A footer container whose children sit in an ordered list and whose Value holds a delimited
 * string. Copying builds a fresh list and copies each child through its own CopyComponent. Each
 * copy is re-parented to the new footer, so the two footers share no children.
 */
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public class FooterComponent : ListComponentContainer, IHtmlTag
    {
        /// <summary>
        /// The position defaults to (-1, -1). The container reports its first child's row and
        /// column whenever it holds any children.
        /// </summary>
        public FooterComponent(int row = -1, int col = -1)
            : base(row, col) { }

        protected FooterComponent(FooterComponent footerComp) : base(footerComp.ScreenRow, footerComp.ScreenCol)
        {
            Value = footerComp.Value;
            Id = footerComp.Id;
            StyleClass = footerComp.StyleClass;
            Style = footerComp.Style;

            List = new List<IComponent>();
            foreach (IComponent lComponent in footerComp.List)
            {
                var component = lComponent.CopyComponent();
                component.Parent = this;
                this.List.Add(component);
            }
        }

        public override IComponent CopyComponent()
        {
            return new FooterComponent(this);
        }
        public string Value { get; set; } // in this case, a delimited string of shortcuts
        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernFooter"; } }
    }
}
