/*
 * A positioned component that carries only a Label. Its copy constructor copies the position and
 * the Label, so CopyComponent returns a separate instance.
 */
namespace Dorvoza.ComponentModel
{
    public class NextPage : Component
    {
        public NextPage(int row, int col)
            : base(row, col)
        {
        }

        protected NextPage(NextPage nextPage) : base(nextPage.ScreenRow, nextPage.ScreenCol)
        {
            Label = nextPage.Label;
        }

        public string Label { get; set; }

        public override IComponent CopyComponent()
        {
            return new NextPage(this);
        }
    }
}
