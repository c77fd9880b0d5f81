/*
 * Declares a routed UI command named SelectKey, owned by KeyboardCommands, for binding keyboard
 * selection actions.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Views
{
    public static class KeyboardCommands
    {
        public static readonly RoutedUICommand SelectKey = new RoutedUICommand(
            "SelectKey",
            "SelectKey",
            typeof(KeyboardCommands)
        );
    }
}
