/*
 * A TabItem with one extra bindable bool dependency property, SymbologyEnabled. It is registered
 * without metadata, so it defaults to false.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    class SymbologyTabItem : TabItem
    {
        public static readonly DependencyProperty SymbologyEnabledProperty =
DependencyProperty.Register("SymbologyEnabled", typeof(bool), typeof(SymbologyTabItem));

        [Bindable(true)]
        public bool SymbologyEnabled
        {
            get { return (bool)GetValue(SymbologyEnabledProperty); }
            set { SetValue(SymbologyEnabledProperty, value); }
        }
    }
}
