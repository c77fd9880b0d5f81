/*
 * Specializes NegateConverter for bool, handing it true then false.
 */
namespace Cyvivia.Classes.Converters
{
    public class NegateBoolConverter : NegateConverter<bool>
    {
        public NegateBoolConverter()
            :base(true, false)
        {
        }
    }
}
