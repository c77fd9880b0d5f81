/*
 * Canvas that hosts one KeyControl inside its named control element, along with grid Row, Column
 * and an undoHash value; the size and content setters store each value and push it to that
 * element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ResizableButton.xaml
    /// </summary>
    public partial class ResizableButton : Canvas
    {
        private double _buttonWidth;
        private double _buttonHeight;
        private KeyControl _buttonContent;

        public ResizableButton()
        {
            InitializeComponent();
        }

        public int undoHash { get; set; }

        public int Row { get; set; }
        public int Column { get; set; }

        /// <summary>
        /// The getter returns the stored value, not control.Width, so changes made directly on
        /// control are not reflected here.
        /// </summary>
        public double ButtonWidth
        {
            get { return _buttonWidth; }
            set {
                _buttonWidth = value;
                control.Width = value;
            }
        }

        public double ButtonHeight
        {
            get { return _buttonHeight; }
            set {
                _buttonHeight = value;
                control.Height = value;
            }
        }

        public KeyControl ButtonContent
        {
            get { return _buttonContent; }
            set {
                _buttonContent = value;
                control.Content = value;
            }
        }
    }
}
