/*
 * A positioned component holding a single Value string. CopyComponent builds a new Prompt at the
 * same row and column with that same Value.
 */
namespace Dorvoza.ComponentModel
{
    public class Prompt : Component
    {
        public Prompt(int row, int col)
            : base(row, col)
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        protected Prompt(Prompt prompt) : base(prompt.ScreenRow, prompt.ScreenCol)
        {
            Value = prompt.Value;
        }

        public string Value { get; set; }

        public override IComponent CopyComponent()
        {
            return new Prompt(this);
        }
    }
}
