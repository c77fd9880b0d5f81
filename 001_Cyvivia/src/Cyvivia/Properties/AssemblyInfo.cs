using System.Windows;

// HintTextBox (and any other control that overrides its default style key) finds its default
// style in this assembly's Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
