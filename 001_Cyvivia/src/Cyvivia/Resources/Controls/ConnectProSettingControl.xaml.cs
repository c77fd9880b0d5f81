/*
 * Keeps two static tables that turn the ConnectPro enum values into localized display strings, and
 * two binding converters that use them in both directions. A converter reads an enum value and
 * returns its string, or an empty string when the value has no entry. ConvertBack finds the first
 * key whose string matches, and falls back to a fixed value when none does. Touching either table
 * from a converter runs the static constructor first, so the tables are filled before any binding
 * converts. The control itself only selects all text when a text box gets focus.
 */
using AppResources.Properties;
using HostProfiles_Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// ConnectProSetting.xaml  리소스 목록
    /// </summary>
    public partial class ConnectProSettingControl : UserControl
    {
        /// <summary>
        /// ConvertBack maps strings back to keys by value, so each display string here must be
        /// distinct or every duplicate resolves to the first key found.
        /// </summary>
        public static Dictionary<ConnectProType, string> ConnectProTypeToString;
        public static Dictionary<TerminateConnectProSession, string> TerminateConnectProSessionToString;

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each enum value may appear only once in each
        /// table.
        /// </summary>
        static ConnectProSettingControl()
        {
            ConnectProTypeToString = new Dictionary<ConnectProType, string>();
            ConnectProTypeToString.Add(ConnectProType.None, AppResources.Properties.Resources.None);
            // The display text is the localized Version word followed by " 3.x"; the numeric part
            // is not localized.
            ConnectProTypeToString.Add(ConnectProType.V3x, AppResources.Properties.Resources.Version + " 3.x");
            ConnectProTypeToString.Add(ConnectProType.V4x, AppResources.Properties.Resources.Version + " 4.x");

            TerminateConnectProSessionToString = new Dictionary<TerminateConnectProSession, string>();
            TerminateConnectProSessionToString.Add(TerminateConnectProSession.Never, AppResources.Properties.Resources.Never);
            TerminateConnectProSessionToString.Add(TerminateConnectProSession.OnNetworkError, AppResources.Properties.Resources.OnNetworkError);
            TerminateConnectProSessionToString.Add(TerminateConnectProSession.OnSessionExit, AppResources.Properties.Resources.OnSessionExit);
            TerminateConnectProSessionToString.Add(TerminateConnectProSession.Always, AppResources.Properties.Resources.Always);
        }

        public ConnectProSettingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// e.Source is used rather than sender, so any TextBox that raises the focus event is
        /// selected in full and other sources are ignored.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = e.Source as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }        
    }

    /// <summary>
    /// ConnectProValue Converter 값 클래스
    /// </summary>
    public class ConnectProValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so the bound value must be a boxed ConnectProType or the
            // cast throws.
            ConnectProType key = (ConnectProType)value;
            if (ConnectProSettingControl.ConnectProTypeToString.ContainsKey(key))
                return ConnectProSettingControl.ConnectProTypeToString[key];
            else
                return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Whatever the target gives back is compared by its string form; a string not in the
            // table yields None.
            string tmp = value.ToString();
            if (ConnectProSettingControl.ConnectProTypeToString.ContainsValue(tmp))
                return ConnectProSettingControl.ConnectProTypeToString.First(p => p.Value == tmp).Key;
            else
                return ConnectProType.None;
        }
    }

    /// <summary>
    /// TerminateConnectPro Value Converter 값 클래스
    /// </summary>
    public class TerminateConnectProSessionValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed TerminateConnectProSession, or the unboxing cast
            // throws.
            TerminateConnectProSession key = (TerminateConnectProSession)value;
            if (ConnectProSettingControl.TerminateConnectProSessionToString.ContainsKey(key))
                return ConnectProSettingControl.TerminateConnectProSessionToString[key];
            else
                return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string tmp = value.ToString();
            if (ConnectProSettingControl.TerminateConnectProSessionToString.ContainsValue(tmp))
                return ConnectProSettingControl.TerminateConnectProSessionToString.First(p => p.Value == tmp).Key;
            else
                return TerminateConnectProSession.OnSessionExit;
        }
    }
}
