/*
 * A layout container with no screen position of its own, (-1, -1), that holds an ordered list of
 * children. Its copy constructor gives the copy a new list containing a copy of each child, each
 * re-parented to the new layout.
 */
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public class Layout : ListComponentContainer, IHtmlTag
    {
        /// <summary>
        /// The -1 position is reported only while the layout is empty; after that the first child's
        /// position is used.
        /// </summary>
        public Layout() : base(-1, -1) { }

        protected Layout(Layout layout) : base(-1, -1)
        {
            Id = layout.Id;
            StyleClass = layout.StyleClass;
            Style = layout.Style;

            this.List = new List<IComponent>();
            foreach (IComponent lComponent in layout.List)
            {
                var component = lComponent.CopyComponent();
                component.Parent = this;
                this.List.Add(component);
            }
        }

        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernLayout"; } }

        public override IComponent CopyComponent()
        {
            return new Layout(this);
        }
    }
}
