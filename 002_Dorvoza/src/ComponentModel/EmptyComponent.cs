/*
 * A placeholder component that carries Id, class and inline style but no content.
 * GridComponentContainer fills free cells with it and leaves it out of Count, and
 * ComponentContainer.Deconstruct drops it when lifting children out. Copies keep its position, Id,
 * StyleClass and Style.
 */
namespace Dorvoza.ComponentModel
{
    public class EmptyComponent : Component, IHtmlTag
    {
        public EmptyComponent(int row = -1, int col = -1)
            : base(row, col)
        {
            
        }

        protected EmptyComponent(EmptyComponent emptyComp) : base(emptyComp.ScreenRow, emptyComp.ScreenCol)
        {
            Id = emptyComp.Id;
            StyleClass = emptyComp.StyleClass;
            Style = emptyComp.Style;
        }

        public override IComponent CopyComponent()
        {
            return new EmptyComponent(this);
        }

        public override string ToString()
        {
            return "EmptyComponent";
        }

        public string Id 
        { 
            get; 
            set;
        }

        public string StyleClass 
        {
            get;
            set;
        }

        public string Style 
        {
            get;
            set;
        }
        public string CustomFontSize
        {
            get;
            set;
        }

        public string ClassName
        {
            get { return "ModernEmpty"; }
        }
    }
}
