/*
 * Holds the native theme settings that a WPF editor binds to, and pushes every edit straight into
 * the current project. ReadNativeThemeSettingsCommand must run first, or NativeThemeSettings must
 * be assigned, to load the settings object. The color, font and toggle setters then change that
 * object and run UpdateNativeThemeSettingsCommand. That command stores the object on the project,
 * marks the project changed and refreshes the native theme template. Validation is handed to the
 * settings object through IDataErrorInfo.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cyvivia.Classes;
using Cyvivia.Util;
using Xceed.Wpf.Toolkit;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// A view model class for managing native theme settings
    /// </summary> 
    public class NativePropertyElementViewModel : ViewModelBase, IDataErrorInfo
    {

        /// <summary>
        /// Font sizes offered in the list; NewFontSize checks whether a typed value is one of these
        /// to decide if the list selection stays.
        /// </summary>
        ObservableCollection<string> _fontSizeList = new ObservableCollection<string> { "6", "8", "10", "12", "14", "16", "18", "20", "24", "28", "32", "36", "40", "44", "48", "54", "60", "66", "72" };

        private ICommand _updateNativeThemeSettingsCommand;
        private ICommand _readNativeThemeSettingsCommand;
        /// <summary>
        /// Backs NativeThemeMode; VisibilityNativeTheme is derived from it.
        /// </summary>
        private bool _nativeThemeMode;

        #region Constructor

        public NativePropertyElementViewModel()
        {
        }

        #endregion

        #region Init/Unload

        public void Load()
        {

        }

        public void Unload()
        {

        }

        #endregion

        #region Commands

        public ICommand UpdateNativeThemeSettingsCommand
        {
            get
            {
                if (_updateNativeThemeSettingsCommand == null)
                {
                    // Built once and then cached. Its parameter is ignored, and it applies the
                    // held settings instance to the current project. Each color, font and toggle
                    // setter below calls it, so edits take effect at once.
                    _updateNativeThemeSettingsCommand = new RelayCommand(p =>
                     {
                         ProjectManager.Instance.CurrentProject.NativeTheme =
                             _nativeThemeSettings;
                         ProjectManager.Instance.ProjectChanged = true;
                         ScreenService.Service.UpdateNativeThemeTemplate();
                     }
                        );
                }
                return _updateNativeThemeSettingsCommand;
            }
        }

        public ICommand ReadNativeThemeSettingsCommand
        {
            get
            {
                if (_readNativeThemeSettingsCommand == null)
                {
                    _readNativeThemeSettingsCommand = new RelayCommand(p =>
                    {
                        // A settings object passed as the parameter is used as it is, without the
                        // color reset below.
                        if (p != null && p is NativeThemeSettings)
                        {
                            _nativeThemeSettings = p as NativeThemeSettings;
                        }
                        else
                        {
                            // Otherwise the project's own settings object is used, so the reset
                            // below writes into that same shared object.
                            _nativeThemeSettings = ProjectManager.Instance.CurrentProject.NativeTheme;
                            if (_nativeThemeSettings == null)
                            {
                                _nativeThemeSettings = new NativeThemeSettings();
                            }
                            // With custom colors off, the stored colors are replaced by the
                            // defaults, so the pickers show default values.
                            if (!_nativeThemeSettings.AreCustomColorsEnabled)
                            {
                                _nativeThemeSettings.NativeColor = NativeThemeSettings.DEFAULT_COLOR;
                                _nativeThemeSettings.NativeBackground = NativeThemeSettings.DEFAULT_BACKGROUND;
                            }
                        }

                    });
                }
                return _readNativeThemeSettingsCommand;
            }
        }

        #endregion

        #region Data Members

        public bool NativeThemeMode
        {
            get { return _nativeThemeMode; }
            set
            {
                _nativeThemeMode = value;
                OnPropertyChanged("NativeThemeMode");
                // VisibilityNativeTheme is computed from this flag, so both are notified.
                OnPropertyChanged("VisibilityNativeTheme");
            }
        }

        public ObservableCollection<string> FontSizes
        {
            get { return _fontSizeList; }
        }

        /// <summary>
        /// Null until ReadNativeThemeSettingsCommand runs or the setter assigns it; most members
        /// below dereference it.
        /// </summary>
        NativeThemeSettings _nativeThemeSettings;

        public NativeThemeSettings NativeThemeSettings
        {
            get { return _nativeThemeSettings; }
            set
            {
                _nativeThemeSettings = value;
            }
        }

        private string _selectedFontSize;
        public string SelectedFontSize
        {
            get { return _selectedFontSize; }
            set
            {
                _selectedFontSize = value;
                // Picking a list entry goes through NewFontSize, which stores and applies the
                // size.
                NewFontSize = value;
                
            }
        }

        public bool AreCustomColorsEnabled
        {
            get { return NativeThemeSettings.AreCustomColorsEnabled; }
            // Switching either way resets both colors to the defaults before applying, so turning
            // custom colors back on starts from the defaults.
            set
            {
                NativeThemeSettings.AreCustomColorsEnabled = value;
                NativeThemeSettings.NativeColor = NativeThemeSettings.DEFAULT_COLOR;
                NativeThemeSettings.NativeBackground = NativeThemeSettings.DEFAULT_BACKGROUND;
                UpdateNativeThemeSettingsCommand.Execute(null);
                // Bound pickers and ColorVisibility re-read their values after the reset.
                OnPropertyChanged("ForegroundColor");
                OnPropertyChanged("BackgroundColor");
                OnPropertyChanged("AreCustomColorsEnabled");
                OnPropertyChanged("ColorVisibility");

            }
        }

        

        public System.Windows.Media.Color ForegroundColor
        {
            // The stored string is parsed by the WPF ColorConverter; for example, "#FF0000" gives
            // opaque red.
            get { return (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(NativeThemeSettings.NativeColor); }
            set
            {
                // ColorTranslator.ToHtml writes a known color name or a #RRGGBB string. For
                // example, A=128, R=255, G=0, B=0 is stored as "#FF0000", so alpha is not kept.
                NativeThemeSettings.NativeColor = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B));
                UpdateNativeThemeSettingsCommand.Execute(null);
            }
        }

        public System.Windows.Media.Color BackgroundColor
        {
            get { return (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(NativeThemeSettings.NativeBackground); }
            set
            {
                NativeThemeSettings.NativeBackground = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B));
                UpdateNativeThemeSettingsCommand.Execute(null);

            }
        }

        /// <summary>
        /// Read from the current project's settings, so every consumer of that collection shares
        /// the same list.
        /// </summary>
        public ObservableCollection<ColorItem> RecentColors
        {
            get { return ProjectManager.Instance.CurrentProject.Settings.RecentColors; }
        }

        public string NewFontSize
        {
            get { return NativeThemeSettings.NativeFontSize; }
            set
            {
                int newValue;
                // When parsing fails, newValue is 0.
                int.TryParse(value, out newValue);
                // The raw text is stored and applied whether or not it parses.
                NativeThemeSettings.NativeFontSize = value;
                OnPropertyChanged("NewFontSize");
                UpdateNativeThemeSettingsCommand.Execute(null);
                // Clears the list selection when the text is empty, fails the size check, or is
                // not a list entry. For example, "13" is stored but nothing is selected, while
                // "14" keeps its selection.
                if (string.IsNullOrEmpty(value) || !Utils.IsValidFontSize(newValue) || !FontSizes.Contains(value))
                {
                    // The field is written directly because the setter would call back into
                    // NewFontSize.
                    _selectedFontSize = null;
                    OnPropertyChanged("SelectedFontSize");
                }
               


            }
        }

        public Visibility VisibilityNativeTheme
        {
            get
            {
                // The mode works inversely: Visible when NativeThemeMode is false.
                if (!NativeThemeMode)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility ColorVisibility
        {
            get
            {
                if (AreCustomColorsEnabled)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        #endregion

        #region DataErrorInfo
        public string Error
        {
            // The settings object must implement IDataErrorInfo, or this cast throws
            // InvalidCastException.
            get { return ((IDataErrorInfo)NativeThemeSettings).Error; }
        }

        public string this[string columnName]
        {
            get
            {
                string value = ((IDataErrorInfo)NativeThemeSettings)[columnName];
                // WPF reads this indexer during validation; the requery makes bound commands
                // re-check CanExecute after each check.
                CommandManager.InvalidateRequerySuggested();
                return value;
            }
        }
        #endregion

    }

}
