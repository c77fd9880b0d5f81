/*
 * A UserControl exposing two dependency properties for its XAML to bind. Symbology is a string
 * name and SymbologyDetails a ContentControl holding further content, and both default to null.
 * The code-behind only loads the layout.
 */
using Cyvivia.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// SybologyControl.xaml 的交互逻辑
    /// </summary>
    public partial class SybologyControl : UserControl
    {
        public SybologyControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty SymbologyProperty =
        DependencyProperty.Register("Symbology", typeof(string), typeof(SybologyControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty SymbologyDetailsProperty =
            DependencyProperty.Register("SymbologyDetails", typeof(ContentControl), typeof(SybologyControl),
                new PropertyMetadata(null));

        public string Symbology
        {
            get { return (string)GetValue(SymbologyProperty); }
            set { SetValue(SymbologyProperty, value); }
        }

        public ContentControl SymbologyDetails
        {
            get { return (ContentControl)GetValue(SymbologyDetailsProperty); }
            set { SetValue(SymbologyDetailsProperty, value); }
        }
    }
}
