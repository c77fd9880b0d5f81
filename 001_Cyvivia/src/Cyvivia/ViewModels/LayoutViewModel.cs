using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cyvivia.Resources.Controls;
using Dorvoza.Keyboard;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One keyboard layout: a ButtonViewModel for each of its buttons, its size in cells, and
    /// DrawKeyboard, which lays the buttons out as KeyControls in a WPF Grid.
    /// Buttons is filled once from the layout. Adding or removing a ButtonViewModel does not touch
    /// the layout's own Buttons list: callers change both (EditTemplate does).
    /// </summary>
    public class LayoutViewModel : ViewModelBase
    {
        private readonly KeyboardViewModel _keyboard;

        /// <summary>
        /// draggableButtons: whether the buttons can be dragged onto other keys (the key pools
        /// are, KeyboardManager.LoadKeyPool; the edited keyboard is not).
        /// </summary>
        public LayoutViewModel(KeyboardViewModel keyboard, KeyboardLayout layout, bool draggableButtons)
        {
            _keyboard = keyboard;
            Layout = layout ?? new KeyboardLayout();
            if (Layout.Buttons == null)
            {
                Layout.Buttons = new List<KeyboardButton>();
            }

            Buttons = new ObservableCollection<ButtonViewModel>();
            foreach (KeyboardButton button in Layout.Buttons)
            {
                if (button == null)
                {
                    continue;
                }
                ButtonViewModel buttonModel = new ButtonViewModel(keyboard, button, Layout.DefaultStyle);
                buttonModel.isDraggableButton = draggableButtons;
                Buttons.Add(buttonModel);
            }
            Buttons.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(Width));
                OnPropertyChanged(nameof(Height));
            };
        }

        /// <summary>
        /// The layout of the keyboard set this view model shows.
        /// </summary>
        public KeyboardLayout Layout { get; }

        public ObservableCollection<ButtonViewModel> Buttons { get; }

        public string Name
        {
            get { return Layout.Name; }
        }

        /// <summary>
        /// Width in cells: the right edge of the rightmost button (0 without buttons).
        /// </summary>
        public int Width
        {
            get { return Buttons.Count == 0 ? 0 : Buttons.Max(b => b.Column + b.Width); }
        }

        /// <summary>
        /// Height in cells: the bottom edge of the lowest button (0 without buttons).
        /// </summary>
        public int Height
        {
            get { return Buttons.Count == 0 ? 0 : Buttons.Max(b => b.Row + b.Height); }
        }

        /// <summary>
        /// Share of the device screen the keyboard takes, in percent.
        /// </summary>
        public int PercentOfScreen
        {
            get { return Layout.PercentOfScreen; }
            set
            {
                Layout.PercentOfScreen = value;
                Changed(nameof(PercentOfScreen));
            }
        }

        /// <summary>
        /// Background colour of the keyboard, "rrggbb" as keyboards.xml holds it.
        /// </summary>
        public string Background
        {
            get { return Layout.Background; }
            set
            {
                Layout.Background = value;
                Changed(nameof(Background));
            }
        }

        /// <summary>
        /// The layout's default style, one of the keyboard's Styles (null when the layout names
        /// none or one the keyboard lacks). Null and the editor entry are ignored when set.
        /// </summary>
        public StyleViewModel DefaultStyle
        {
            get { return _keyboard?.GetStyle(Layout.DefaultStyle); }
            set
            {
                if (value == null || value.IsEditor)
                {
                    return;
                }
                Layout.DefaultStyle = value.Name;
                Changed(nameof(DefaultStyle));
            }
        }

        /// <summary>
        /// Clears the grid and draws the layout into it: one star-sized column and row per cell,
        /// and for each button a KeyControl (DataContext the ButtonViewModel) spanning the
        /// button's cells, coloured by its key's style (else the layout's default style), on the
        /// layout's background colour. Every child added is a KeyControl, and each takes drops
        /// (KeyControl.Key_Drop).
        /// </summary>
        public void DrawKeyboard(Grid grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException(nameof(grid));
            }

            grid.Children.Clear();
            grid.ColumnDefinitions.Clear();
            grid.RowDefinitions.Clear();

            int columns = Math.Max(1, Width);
            int rows = Math.Max(1, Height);
            for (int i = 0; i < columns; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            for (int i = 0; i < rows; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            }

            if (!string.IsNullOrWhiteSpace(Layout.Background))
            {
                grid.Background = new SolidColorBrush(StyleViewModel.ParseColor(Layout.Background, Colors.DarkGray));
            }

            StyleViewModel layoutStyle = _keyboard?.GetStyle(Layout.DefaultStyle);
            foreach (ButtonViewModel button in Buttons)
            {
                KeyControl key = new KeyControl();
                key.DataContext = button;
                key.Margin = new Thickness(1);

                StyleViewModel style = _keyboard?.GetStyle(button.StyleName) ?? layoutStyle;
                if (style != null)
                {
                    key.Background = new SolidColorBrush(style.KeyColor);
                    key.SetValue(TextElement.ForegroundProperty, new SolidColorBrush(style.TextColor));
                    key.SetValue(TextElement.FontWeightProperty,
                        StyleViewModel.FontWeightBold.Equals(style.FontWeight) ? FontWeights.Bold : FontWeights.Normal);
                }

                Grid.SetColumn(key, Math.Max(0, button.Column));
                Grid.SetRow(key, Math.Max(0, button.Row));
                Grid.SetColumnSpan(key, Math.Max(1, button.Width));
                Grid.SetRowSpan(key, Math.Max(1, button.Height));
                key.Key_Drop();
                grid.Children.Add(key);
            }
        }

        private void Changed(string propertyName)
        {
            OnPropertyChanged(propertyName);
            if (_keyboard != null)
            {
                _keyboard.Modified = true;
            }
        }
    }
}
