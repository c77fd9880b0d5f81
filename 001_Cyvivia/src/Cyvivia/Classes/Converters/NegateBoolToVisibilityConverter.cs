/*
 * Sealed specialization of NegateConverter for Visibility, handing it Visible then Collapsed.
 */
using System.Windows;

namespace Cyvivia.Classes.Converters
{
    public sealed class NegateBoolToVisibilityConverter : NegateConverter<Visibility>
    {
        public NegateBoolToVisibilityConverter()
            : base(Visibility.Visible, Visibility.Collapsed)
        {
        }
    }
}
