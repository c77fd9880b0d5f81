/*
 * Shows a keyboard preview bound to the given KeyboardViewModel and exposes its landscape and
 * portrait grids from the markup as read-write properties.
 */
using System.Windows;
using System.Windows.Controls;
using Cyvivia.ViewModels;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// KeyboardPreviewControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class KeyboardPreviewControl : UserControl
    {
        public Grid Landscape
        {
            get { return landscape; }
            set { landscape = value; }
        }

        public Grid Portrait
        {
            get { return portrait; }
            set { portrait = value; }
        }

        public KeyboardPreviewControl(KeyboardViewModel keyboardModel)
        {
            InitializeComponent();

            // DataContext is set after InitializeComponent, so the bindings in the markup resolve
            // against this model.
            this.DataContext = keyboardModel;
        }
    }
}
