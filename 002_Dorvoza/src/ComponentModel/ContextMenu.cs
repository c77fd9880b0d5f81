/*
 * A list container that copies deeply: the copy constructor clones each child with CopyComponent,
 * points the clones at the new menu and carries over IsHide. Its screen row and column are fixed
 * at 0xFFF, whatever position it was given.
 */
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public class ContextMenu : ListComponentContainer
    {
        public ContextMenu() : base()
        {
            
        }

        protected ContextMenu(ContextMenu contextMenu) : base()
        {
            IsHide = contextMenu.IsHide;
            List = new List<IComponent>();
            foreach (IComponent component in contextMenu.List)
            {
                IComponent copy = component.CopyComponent();
                copy.Parent = this;
                List.Add(copy);
            }
        }

        public override IComponent CopyComponent()
        {
            return new ContextMenu(this);
        }

        public bool IsHide { get; set; }

        public override int ScreenCol
        {
            get
            {
                return 0xFFF;
            }
        }

        public override int ScreenRow
        {
            get
            {
                return 0xFFF;
            }
        }
    }
}
