// Stand-in for AvalonEdit (the ICSharpCode text editor control), which no registry serves: the XAML
// namespace the script dialog uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]
