/*
 * A ListBox for editing string tags through a template text box named PART_AddTagBox. Typed text
 * is filtered to allowed characters and committed as a tag when Return, comma or space is pressed,
 * or when the box loses focus. Delete events bubbling up from TagControl items remove the tag they
 * carry. AddTag and OnDeleteTag are virtual so subclasses can handle other ItemsSource types; here
 * ItemsSource must be an ICollection<string>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfTagControlLibrary
{
    public class TagsListBox : ListBox
    {
        /// <summary>
        /// Keys that end the tag being typed and commit it.
        /// </summary>
        private static readonly List<Key> EndOfTagKeys = new List<Key> { Key.Return, Key.OemComma, Key.Space };

        static TagsListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TagsListBox),
                new FrameworkPropertyMetadata(typeof(TagsListBox)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var addTagBox = this.GetTemplateChild("PART_AddTagBox") as TextBox;
            if (addTagBox != null)
            {
                addTagBox.LostFocus += AddTagBox_LostFocus;
                addTagBox.GotFocus += AddTagBox_GotFocus;
                addTagBox.PreviewKeyDown += AddTagBox_PreviewKeyDown;
                addTagBox.TextChanged += AddTagBox_TextChanged;
            }

            // Item controls raise this routed event, and the list box handles it once for all of
            // them.
            this.AddHandler(TagControl.OnDeleteEvent, new RoutedEventHandler(OnDeleteTag));

            LostFocus += (sender, e) =>
                             {
                                 // The template must contain a TextBlock named PART_NonEditList
                                 // with a bound Text; re-reading the binding shows the tags
                                 // changed during editing.
                                 var synop = (TextBlock)GetTemplateChild("PART_NonEditList");
                                 synop.GetBindingExpression(TextBlock.TextProperty).UpdateTarget();
                             };

            GotFocus += (sender, e) =>
                            {
                                // Focus given to the list box is passed on to the text box, so
                                // typing goes straight into a new tag.
                                if (addTagBox != null)
                                    addTagBox.Focus();
                            };
        }

        private void AddTagBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var senderBox = e.OriginalSource as TextBox;
            if (senderBox.Text.Any(ch => !AllowedCharacter(ch)))
            {
                // For example, for "ab-c" with the caret at 3 (after '-'), the text becomes "abc"
                // and the caret moves to 2, the number of allowed characters before the old caret.
                // Setting Text raises this event again, but no characters are removed the second
                // time.
                var curIndex = senderBox.CaretIndex;
                var revisedText = new string(senderBox.Text.Where(ch => AllowedCharacter(ch)).ToArray());
                var revisedIndex = senderBox.Text.Take(curIndex).Count(ch => AllowedCharacter(ch));
                senderBox.Text = revisedText;
                senderBox.CaretIndex = revisedIndex;
            }
        }

        protected void AddTagBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (EndOfTagKeys.Contains(e.Key))
            {
                var senderBox = e.OriginalSource as TextBox;
                // The key is not marked handled; a space or comma that still lands in the box is
                // stripped by the character filter.
                AddTag(senderBox.Text);
                senderBox.Text = string.Empty;
            }
            else if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                // The arrow and page keys move focus out of the text box toward the tag items
                // instead of moving the caret.
                MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }
        }

        private bool AllowedCharacter(char ch)
        {
            // Allows ASCII digits and letters and every character above 127, such as 'é' (233).
            // Rejects all other ASCII characters, including space, comma, punctuation and control
            // characters.
            if (ch < '0' || (ch > '9' && ch < 'A') || (ch > 'Z' && ch < 'a') || (ch > 'z' && ch <= 127))
                return false;
            return true;
        }


        private void AddTagBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the selection so that no tag item looks active while a new tag is typed.
            SelectedItem = null;
        }

        public virtual void OnDeleteTag(object sender, RoutedEventArgs e)
        {
            var senderControl = e.OriginalSource as TagControl;
            if (senderControl != null)
            {
                // A DataContext that is not a string gives null, so DeleteTag returns false and
                // the event keeps bubbling.
                var tag = senderControl.DataContext as string;
                if (DeleteTag(tag))
                    e.Handled = true;
            }
        }

        private bool DeleteTag(string tag)
        {
            // Returns false for an empty tag, for an ItemsSource that is not an
            // ICollection<string>, or for a tag that is not in the collection.
            return !string.IsNullOrEmpty(tag) && ItemsSource is ICollection<string> && (ItemsSource as ICollection<string>).Remove(tag);
        }

        public virtual bool AddTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                var collection = ItemsSource as ICollection<string>;
                // A duplicate tag is ignored and gives false.
                if (collection != null && !collection.Contains(tag))
                {
                    collection.Add(tag);
                    return true;
                }
            }
            return false;
        }

        private void AddTagBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var senderBox = e.Source as TextBox;
            if (senderBox != null)
            {
                AddTag(senderBox.Text);
                senderBox.Text = string.Empty;
            }
        }
    }
}
