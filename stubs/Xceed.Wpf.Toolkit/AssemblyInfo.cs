// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: the
// XAML namespace the views use and the place of the controls' default templates.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
