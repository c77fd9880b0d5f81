using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Cyvivia.Classes;
using Cyvivia.Classes.Controls;
using Cyvivia.Models;
using Cyvivia.Resources.Controls;
using Dorvoza.ComponentModel;
using Dorvoza.ScriptFramework;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;

    /// <summary>
    /// The property panel of the modern screen editor, and of the theme page when ThemeMode is
    /// set. It follows the component selected on the screen and edits the current template (the
    /// theme template in ThemeMode) through ScreenService and ProjectManager.
    /// </summary>
    public class PropertyElementViewModel : ViewModelBase
    {
        private bool _themeMode;
        private ICommand _deleteScreenCommand;
        private ICommand _deleteTemplateCommand;

        /// <summary>
        /// Raised on each selection, with true when the selection is a context menu or one of its
        /// shortcuts, so that the context menu editor opens.
        /// </summary>
        public static event Action<object, bool> ShowContextMenuEvent;

        /// <summary>
        /// One link of a script into the current template: the script and its scope there.
        /// </summary>
        public class Scripts
        {
            public Scripts(ScriptWithScope script, ScriptScope scope)
            {
                Script = script;
                Scope = scope;
            }

            public ScriptWithScope Script { get; }
            public ScriptScope Scope { get; }

            public string DisplayName
            {
                get { return Script.DisplayName; }
            }
        }

        /// <summary>
        /// The scripts linked into the current template, the rows of the scripts grid.
        /// </summary>
        public ObservableCollection<Scripts> TemplateScripts { get; } = new ObservableCollection<Scripts>();

        public IComponent SelectedComponent { get; private set; }

        public bool ThemeMode
        {
            get { return _themeMode; }
            set
            {
                _themeMode = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(CanRemove));
            }
        }

        private ScreenTemplate Template
        {
            get { return ThemeMode ? ScreenService.Service.ThemeTemplate : ScreenService.Service.CurrentScreenTemplate; }
        }

        /// <summary>
        /// Subscribes to a static event, so every Load must be paired with Unload.
        /// </summary>
        public void Load()
        {
            ModernScreen.ComponentSelectedEvent += UpdateComponentHandler;
            RefreshScripts();
        }

        public void Unload()
        {
            ModernScreen.ComponentSelectedEvent -= UpdateComponentHandler;
        }

        private void UpdateComponentHandler(object sender, ModernScreenEventArgs args)
        {
            SelectedComponent = args.Component;
            if (args.Component is FieldComponent)
            {
                ProjectManager.Instance.GetKeyboardManager().AddKeyboardNamesToListByOrientation(
                    ProjectManager.Instance.CurrentProject.BasePath, PortraitKeyboards, LandscapeKeyboards);
            }
            // Every other member reads the selection, so all of them are raised.
            OnPropertyChanged(string.Empty);
            RefreshScripts();
            ShowContextMenuEvent?.Invoke(this, args.Component is ContextMenu || args.Component is ShortcutComponent);
        }

        private void TemplateEdited()
        {
            if (ThemeMode)
            {
                ScreenService.Service.UpdateThemeTemplate();
            }
            else
            {
                ScreenService.Service.UpdateScreenTemplate();
            }
        }

        /// <summary>
        /// Applies an edit to the component when there is one, and keeps it.
        /// </summary>
        private void Edit<T>(T component, Action<T> edit) where T : class
        {
            if (component == null)
            {
                return;
            }
            edit(component);
            TemplateEdited();
        }

        #region Screen

        public Color? ScreenBackground
        {
            get { return GetColor(Template, ComponentStyle.StyleBackground); }
            set { SetColor(Template, ComponentStyle.StyleBackground, value); }
        }

        public Color? FooterBackground
        {
            get { return GetColor(Template?.FindFirst<FooterComponent>(true), ComponentStyle.StyleBackground); }
            set { SetColor(Template?.FindFirst<FooterComponent>(true), ComponentStyle.StyleBackground, value); }
        }

        /// <summary>
        /// The default style, then the project's custom CSS files.
        /// </summary>
        public IEnumerable<string> StyleNames
        {
            get
            {
                return new[] { Styles.DefaultStyleName }.Concat(
                    ProjectManager.Instance.CurrentProject.Styles.AllCustomCssInfo.Select(c => c.Name));
            }
        }

        /// <summary>
        /// Picking a custom CSS file makes it the current one; the default style sets none.
        /// </summary>
        public string SelectedStyle
        {
            get
            {
                string name = ProjectManager.Instance.CurrentProject.Styles.CurrentCssInfo.Name;
                return string.IsNullOrEmpty(name) ? Styles.DefaultStyleName : name;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                var styles = ProjectManager.Instance.CurrentProject.Styles;
                styles.CurrentCssInfo = styles.AllCustomCssInfo.FirstOrDefault(c => c.Name == value) ?? new FileDescription();
                ScreenService.Service.UpdateThemeTemplate();
            }
        }

        #endregion

        #region Element

        public bool IsText
        {
            get { return SelectedComponent is IHtmlTag && SelectedComponent is IDisplayValue && !(SelectedComponent is ImageComponent); }
        }

        /// <summary>
        /// A tag with a background of its own: not the screen (see ScreenBackground), a span group or
        /// a table, whose backgrounds have their own pickers.
        /// </summary>
        public bool IsElement
        {
            get { return SelectedComponent is IHtmlTag && !(SelectedComponent is ScreenTemplate || IsSpan || IsTable); }
        }

        public bool IsSpan
        {
            get { return SelectedComponent is SpanGroup; }
        }

        public bool IsField
        {
            get { return SelectedComponent is FieldComponent; }
        }

        public bool IsTable
        {
            get { return SelectedComponent is TableComponent; }
        }

        public bool IsImage
        {
            get { return SelectedComponent is ImageComponent; }
        }

        public bool IsContextMenu
        {
            get { return SelectedComponent is ContextMenu || SelectedComponent is ShortcutComponent; }
        }

        /// <summary>
        /// Elements are removed from the current screen's template, so not on the theme page.
        /// </summary>
        public bool CanRemove
        {
            get { return !ThemeMode; }
        }

        public ObservableCollection<string> FontSizes { get; } = new NativePropertyElementViewModel().FontSizes;

        /// <summary>
        /// The size in points; an empty size removes it.
        /// </summary>
        public string FontSize
        {
            get { return (SelectedComponent as IHtmlTag)?.GetStyleFontSizeString(); }
            set
            {
                if (value != FontSize)
                {
                    Edit(SelectedComponent as IHtmlTag, t => t.SetStyleFontSizeString(string.IsNullOrEmpty(value) ? null : value));
                }
            }
        }

        public string[] FontFamilies { get; } =
        {
            ComponentStyle.StyleFontFamilySerif, ComponentStyle.StyleFontFamilySansSerif, ComponentStyle.StyleFontFamilyMonospace
        };

        public string FontFamily
        {
            get { return (SelectedComponent as IHtmlTag)?.GetStyleFontFamily(); }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as IHtmlTag, t => t.SetStyleFontFamily(value));
                }
            }
        }

        public Color? FontColor
        {
            get { return GetColor(SelectedComponent as IHtmlTag, ComponentStyle.StyleColor); }
            set { SetColor(SelectedComponent as IHtmlTag, ComponentStyle.StyleColor, value); }
        }

        /// <summary>
        /// The background of the selected element, span group or table.
        /// </summary>
        public Color? BackgroundColor
        {
            get { return GetColor(SelectedComponent as IHtmlTag, ComponentStyle.StyleBackground); }
            set { SetColor(SelectedComponent as IHtmlTag, ComponentStyle.StyleBackground, value); }
        }

        /// <summary>
        /// The project's keyboards of each orientation, filled when a field is selected.
        /// </summary>
        public ObservableCollection<string> PortraitKeyboards { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> LandscapeKeyboards { get; } = new ObservableCollection<string>();

        public string KeyboardPortrait
        {
            get { return (SelectedComponent as FieldComponent)?.KeyboardPortrait; }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as FieldComponent, f => f.KeyboardPortrait = value);
                }
            }
        }

        public string KeyboardLandscape
        {
            get { return (SelectedComponent as FieldComponent)?.KeyboardLandscape; }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as FieldComponent, f => f.KeyboardLandscape = value);
                }
            }
        }

        public int? TableRows
        {
            get { return (SelectedComponent as TableComponent)?.RowCount; }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as TableComponent, t => t.ResizeRows(value.Value));
                }
            }
        }

        public int? TableColumns
        {
            get { return (SelectedComponent as TableComponent)?.ColumnCount; }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as TableComponent, t => t.ResizeColumns(value.Value));
                }
            }
        }

        /// <summary>
        /// Percent of the page.
        /// </summary>
        public int? TableWidth
        {
            get { return (SelectedComponent as TableComponent)?.Width; }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as TableComponent, t => t.Width = value.Value);
                }
            }
        }

        /// <summary>
        /// Kept as "#AARRGGBB", the form the table renderer reads.
        /// </summary>
        public Color? TableAlternatingRowColor
        {
            get { return ToColor((SelectedComponent as TableComponent)?.AlternatingRowColor); }
            set { Edit(SelectedComponent as TableComponent, t => t.AlternatingRowColor = value?.ToString() ?? ""); }
        }

        private const string ResourcesPath = "res://velocity/resources/";

        /// <summary>
        /// The file names of the project's image resources, which the page reads under
        /// ResourcesPath.
        /// </summary>
        public IEnumerable<string> ResourceImages
        {
            get
            {
                return ProjectManager.Instance.CurrentProject.WebResourceListInfo.Select(r => Path.GetFileName(r.Path))
                    .Where(f => new[] { ".png", ".jpg", ".gif" }.Contains(Path.GetExtension(f).ToLowerInvariant()));
            }
        }

        /// <summary>
        /// Picking a resource makes it the image's source in place of any screen text it showed.
        /// </summary>
        public string ImageSource
        {
            get
            {
                string source = (SelectedComponent as ImageComponent)?.Source;
                return source != null && source.StartsWith(ResourcesPath) ? source.Substring(ResourcesPath.Length) : source;
            }
            set
            {
                if (value != null)
                {
                    Edit(SelectedComponent as ImageComponent, i =>
                    {
                        i.Source = ResourcesPath + value;
                        i.CopyValue = null;
                    });
                }
            }
        }

        /// <summary>
        /// Removes the selected element from the current screen, which then becomes the selection.
        /// </summary>
        public void RemoveSelectedComponent()
        {
            var template = ScreenService.Service.CurrentScreenTemplate;
            if (SelectedComponent == null || SelectedComponent == template)
            {
                return;
            }
            ScreenService.Service.RemoveElement(SelectedComponent);
            ConvertedScreen.Screen.UpdateSelectedComponent(template);
        }

        public void RemoveAllComponents()
        {
            ScreenService.Service.RemoveAllElements();
            ConvertedScreen.Screen.UpdateSelectedComponent(ScreenService.Service.CurrentScreenTemplate);
        }

        /// <summary>
        /// Reads a CSS colour: rgba() as ComponentStyle writes it, or a name or #hex.
        /// </summary>
        private static Color? ToColor(string css)
        {
            int? argb = ComponentStyle.ToArgbInt(css);
            if (argb != null)
            {
                return Color.FromArgb((byte)(argb.Value >> 24), (byte)(argb.Value >> 16), (byte)(argb.Value >> 8), (byte)argb.Value);
            }
            return string.IsNullOrEmpty(css) ? (Color?)null : (Color)ColorConverter.ConvertFromString(css);
        }

        private static Color? GetColor(IHtmlTag tag, string style)
        {
            return ToColor(tag?.GetStyle(style));
        }

        /// <summary>
        /// Writes the colour as rgba(); no colour removes the property.
        /// </summary>
        private void SetColor(IHtmlTag tag, string style, Color? color)
        {
            Edit(tag, t => t.SetStyle(style, color == null ? null
                : ComponentStyle.ToRgbaString((color.Value.A << 24) | (color.Value.R << 16) | (color.Value.G << 8) | color.Value.B)));
        }

        #endregion

        /// <summary>
        /// The image of the selected logo, or of the template's logo. Setting a file copies it
        /// into the project's images and lets go of the old image.
        /// </summary>
        public string LogoImageFile
        {
            get { return Logo?.ImageRef; }
            set
            {
                var logo = Logo;
                if (logo == null || string.IsNullOrEmpty(value))
                {
                    return;
                }
                string oldImage = logo.ImageRef;
                logo.ImageRef = ProjectManager.Instance.AddImageReference(value).Path;
                ProjectManager.Instance.RemoveImageReference(oldImage);
                TemplateEdited();
                OnPropertyChanged();
            }
        }

        private LogoComponent Logo
        {
            get { return SelectedComponent as LogoComponent ?? Template?.FindFirst<LogoComponent>(true); }
        }

        public ICommand DeleteScreenCommand
        {
            get
            {
                return _deleteScreenCommand ?? (_deleteScreenCommand = new RelayCommand(
                    p => ScreenService.Service.DeleteCurrentScreenData()));
            }
        }

        /// <summary>
        /// Deletes the current screen's template, or resets the theme in ThemeMode.
        /// </summary>
        public ICommand DeleteTemplateCommand
        {
            get
            {
                return _deleteTemplateCommand ?? (_deleteTemplateCommand = new RelayCommand(p =>
                {
                    if (ThemeMode)
                    {
                        ScreenService.Service.DeleteThemeTemplate();
                    }
                    else if (ScreenService.Service.CurrentScreenTemplate != null)
                    {
                        ScreenService.Service.DeleteCurrentScreenTemplate();
                    }
                    RefreshScripts();
                }));
            }
        }

        #region Custom CSS

        /// <summary>
        /// Makes the file the project's custom CSS. The project save copies it into the styles
        /// folder. Gives the message to show.
        /// </summary>
        public string ImportCustomCss(string file)
        {
            if (!File.Exists(file))
            {
                return Resources.ImportFailed;
            }
            var styles = ProjectManager.Instance.CurrentProject.Styles;
            var css = new FileDescription { Name = Path.GetFileName(file), Path = file };
            styles.AllCustomCssInfo.RemoveAll(c => c.Name == css.Name);
            styles.AllCustomCssInfo.Add(css);
            styles.CustomCssInfoForSave.Add(css);
            styles.CurrentCssInfo = css;
            ScreenService.Service.UpdateThemeTemplate();
            StylesChanged();
            return Resources.ImportSuccessful;
        }

        public string ExportCustomCss(string file)
        {
            return ProjectManager.Instance.ExportCustomCss(file, ProjectManager.Instance.CurrentProject);
        }

        /// <summary>
        /// Goes back to the default CSS. A copy already saved in the project is deleted by the
        /// next save; an import not saved yet is only dropped, since its path is the user's own
        /// file.
        /// </summary>
        public void DeleteCurrentCss()
        {
            var styles = ProjectManager.Instance.CurrentProject.Styles;
            var css = styles.CurrentCssInfo;
            if (string.IsNullOrEmpty(css?.Path))
            {
                return;
            }
            styles.AllCustomCssInfo.Remove(css);
            if (!styles.CustomCssInfoForSave.Remove(css))
            {
                styles.CustomCssInfoForDelete.Add(css);
            }
            styles.CurrentCssInfo = new FileDescription();
            ScreenService.Service.UpdateThemeTemplate();
            StylesChanged();
        }

        private void StylesChanged()
        {
            OnPropertyChanged(nameof(StyleNames));
            OnPropertyChanged(nameof(SelectedStyle));
        }

        #endregion

        #region Scripts

        private void RefreshScripts()
        {
            TemplateScripts.Clear();
            var template = Template;
            if (template == null)
            {
                return;
            }
            string scope = "@" + template.Name;
            foreach (var script in ProjectManager.Instance.CurrentProject.Scripts)
            {
                foreach (var link in script.Scopes.Where(s => s.ScopeIdentifier == scope))
                {
                    TemplateScripts.Add(new Scripts(script, link));
                }
            }
        }

        /// <summary>
        /// Unlinks the script from the template; the script stays in the project.
        /// </summary>
        public void DeleteScript(Scripts script)
        {
            if (script == null)
            {
                return;
            }
            script.Script.Scopes.Remove(script.Scope);
            TemplateScripts.Remove(script);
            ProjectManager.Instance.ProjectChanged = true;
            ProjectManager.Instance.UpdateScriptGrid();
        }

        /// <summary>
        /// Makes the scripts screen open on this script and scope.
        /// </summary>
        public void SetSelectedScript(Scripts script)
        {
            if (script == null)
            {
                return;
            }
            var project = ProjectManager.Instance.CurrentProject;
            project.CurrentScriptName = script.Script.DisplayName;
            project.CurrentScriptScopeIndex = script.Script.Scopes.IndexOf(script.Scope);
        }

        #endregion
    }
}
