/*
 * Provides two attached behaviors that a XAML element opts into. One selects all of a TextBox's
 * text when it gains keyboard focus; the other rejects typed characters that are not digits. Each
 * property's change callback adds or removes a static event handler on the element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Classes.Controls
{
    public static class InputElementBehavior
    {
        /// <summary>
        ///     <para>Identifies the <see cref="AutoSelectAllText"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty AutoSelectAllTextProperty = DependencyProperty.RegisterAttached(
                "AutoSelectAllText", typeof(bool), typeof(InputElementBehavior),
                new PropertyMetadata(false, OnAutoSelectAllTextChanged));

        /// <summary>
        ///     <para>Identifies the <see cref="OnlyInputDigit"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty OnlyInputDigitProperty = DependencyProperty.RegisterAttached(
                "OnlyInputDigit", typeof(bool), typeof(InputElementBehavior),
                new PropertyMetadata(false, OnOnlyInputDigitChanged));

        /// <summary>
        ///     <para>Sets a value indicating whether select all text when got keyboard focus.</para>
        /// </summary>
        public static void SetAutoSelectAllText(DependencyObject d, bool value)
        {
            d.SetValue(AutoSelectAllTextProperty, value);
        }

        /// <summary>
        ///     <para>Gets a value indicating whether select all text when got keyboard focus.</para>
        /// </summary>
        public static bool GetAutoSelectAllText(DependencyObject d)
        {
            return (bool)d.GetValue(AutoSelectAllTextProperty);
        }

        /// <summary>
        ///     <para>Sets a value indicating whether only input digit.</para>
        /// </summary>
        public static void SetOnlyInputDigit(DependencyObject d, bool value)
        {
            d.SetValue(OnlyInputDigitProperty, value);
        }

        /// <summary>
        ///     <para>Gets a value indicating whether only input digit.</para>
        /// </summary>
        public static bool GetOnlyInputDigit(DependencyObject d)
        {
            return (bool)d.GetValue(OnlyInputDigitProperty);
        }

        /// <summary>
        /// Only TextBox targets are handled, and the property is silently ignored on any other
        /// element. WPF calls this only when the value actually changes, so the handler is never
        /// added twice.
        /// </summary>
        private static void OnAutoSelectAllTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;

            if (textBox != null)
            {
                if ((bool)e.NewValue)
                {
                    textBox.GotKeyboardFocus += OnGotKeyboardFocus;
                }
                else
                {
                    textBox.GotKeyboardFocus -= OnGotKeyboardFocus;
                }
            }
        }

        /// <summary>
        /// This works on any IInputElement, not just TextBox, and like the callback above it adds
        /// or removes the handler only on real value changes.
        /// </summary>
        private static void OnOnlyInputDigitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var inputElement = d as IInputElement;

            if (inputElement != null)
            {
                if ((bool)e.NewValue)
                {
                    inputElement.PreviewTextInput += OnPreviewTextInput;
                }
                else
                {
                    inputElement.PreviewTextInput -= OnPreviewTextInput;
                }
            }
        }

        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Marking the event handled stops the text from reaching the control, so the keystroke has
        /// no effect.
        /// </summary>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the last character of the composed text is tested. char.IsDigit accepts any
            // Unicode decimal digit, not only 0–9.
            if (!char.IsDigit(e.Text, e.Text.Length - 1))
            {
                e.Handled = true;
            }
        }
    }
}
