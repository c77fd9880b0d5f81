/*
 * Gives this TagControl subclass its own default style key, so a theme can supply a separate
 * template for it.
 */
using System.Windows;

namespace WpfTagControlLibrary
{
    public class MultipleTagsControl : TagControl
    {
        static MultipleTagsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultipleTagsControl),
                new FrameworkPropertyMetadata(typeof(MultipleTagsControl)));
        }
    }
}
