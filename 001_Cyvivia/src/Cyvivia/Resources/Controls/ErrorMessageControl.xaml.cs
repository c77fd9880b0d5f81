/*
 * Error-list control whose entries are clickable TextBlocks. The click handler parses each block's
 * Tag into ClientErrorType and asks the ProjectManager singleton to open the matching settings
 * view.
 */
using Cyvivia.Classes;
using Cyvivia.Views;
using log4net;
using Lucene.Net.Analysis.Hunspell;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ErrorMessageControl.xaml
    /// </summary>
    public partial class ErrorMessageControl : UserControl
    {
        /// <summary>
        /// Member names must match the Tag strings exactly, because the handler parses them by
        /// name.
        /// </summary>
        public enum ClientErrorType
        {
            NONE,
            App_Launch_Icon,
            Connection_Date,
            Calvin_Feature,
            Host_Profile
        }


        public ErrorMessageControl()
        {
            InitializeComponent();
        }

        private void ErrorType_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var errorType = ((TextBlock)sender).Tag.ToString();
            // Enum.Parse is case-sensitive here and throws for a Tag that names no member.
            ClientErrorType er = (ClientErrorType)Enum.Parse(typeof(ClientErrorType), errorType);

            GoToViewByErrorType(er);
        }


        /// <summary>
        /// Only App_Launch_Icon, which opens project settings at the Applications expander, and
        /// Host_Profile navigate; other values do nothing.
        /// </summary>
        private void GoToViewByErrorType(ClientErrorType errorType)
        {
            var projectManager = ProjectManager.Instance;

            if (errorType.Equals(ClientErrorType.App_Launch_Icon))
            {
                projectManager.NeedShowCurrentProjectSetting((int)ProjectSettingsView.ExpanderType.Applications);
            }

            if (errorType.Equals(ClientErrorType.Host_Profile))
            {
                projectManager.NeedShowHostProfilesSetting();
            }

        }


    }
}
