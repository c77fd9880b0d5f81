using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Classes.Controls;
using Cyvivia.Models;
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
            OnPropertyChanged(nameof(SelectedComponent));
            OnPropertyChanged(nameof(LogoImageFile));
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
                        ScreenService.Service.DeleteCurrentScreenTemplate(true);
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
