/*
 * A span group container with no position of its own, (-1, -1), that holds an ordered child list.
 * ListComponentContainer restricts which types it may hold and calls Deconstruct on it when a
 * removal leaves it with one child. The copy constructor copies each child and re-parents it to
 * the new group.
 */
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public class SpanGroup : ListComponentContainer, IHtmlTag
    {
        public SpanGroup() : base(-1, -1) { }

        protected SpanGroup(SpanGroup spangroup) : base(-1, -1)
        {
            Id = spangroup.Id;
            StyleClass = spangroup.StyleClass;
            Style = spangroup.Style;

            this.List = new List<IComponent>();
            foreach (IComponent lComponent in spangroup.List)
            {
                var component = lComponent.CopyComponent();
                component.Parent = this;
                this.List.Add(component);
            }
        }

        public override IComponent CopyComponent()
        {
            return new SpanGroup(this);
        }

        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernSpan"; } }
    }
}
