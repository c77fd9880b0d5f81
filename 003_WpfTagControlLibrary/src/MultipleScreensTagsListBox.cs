/*
 * A tag list box whose ItemsSource is an ExtendedDictionary mapping each tag to a count, instead
 * of a plain string collection. Adding a tag calls the dictionary's Add with value 1. Deleting a
 * tag reads the key from the KeyValuePair held by the MultipleTagsControl that raised the delete
 * event. If ItemsSource is any other type, both adding and deleting return false and the delete
 * event stays unhandled.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WpfTagControlLibrary
{
    public class MultipleScreensTagsListBox : TagsListBox
    {
        static MultipleScreensTagsListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultipleScreensTagsListBox),
                new FrameworkPropertyMetadata(typeof(MultipleScreensTagsListBox)));
        }

        public override void OnDeleteTag(object sender, RoutedEventArgs e)
        {
            var senderControl = e.OriginalSource as MultipleTagsControl;
            if (senderControl != null)
            {
                // The cast throws unless the item's DataContext is a KeyValuePair<string, int>, so
                // the items template must bind each tag control to a dictionary entry.
                var tag = (KeyValuePair<string, int>)senderControl.DataContext;
                if (DeleteTag(tag.Key))
                    e.Handled = true;
            }
        }

        private bool DeleteTag(string tag)
        {
            if (tag != null)
            {
                var collection = ItemsSource as ExtendedDictionary;
                if (collection != null)
                {
                    return collection.Remove(tag);
                }
            }
            return false;
        }

        public override bool AddTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                var collection = ItemsSource as ExtendedDictionary;
                if (collection != null)
                {
                    // Unlike the base list box, this does not check for an existing key before
                    // adding.
                    collection.Add(tag, 1);
                    return true;
                }
            }
            return false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // When focus leaves, the read-only summary text is pulled again from its binding, so
            // it reflects tags added or removed while editing.
            LostFocus += (sender, e) =>
                             {
                                 var synop = (TextBlock)GetTemplateChild("PART_NonEditList");
                                 synop.GetBindingExpression(TextBlock.TextProperty).UpdateTarget();
                             };
        }
    }
}
