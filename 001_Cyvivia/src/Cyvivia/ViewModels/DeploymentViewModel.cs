/*
 * Exposes the current project's deployment settings to the deployment settings panel. It holds no
 * state of its own: each property reads and writes the settings object of
 * ProjectManager.Instance.CurrentProject directly.
 */
using System.Runtime.Serialization;

using Cyvivia.Classes;


namespace Cyvivia.ViewModels
{
    [DataContract]
    public class DeploymentViewModel : ViewModelBase, IPagerViewModel
    {
        #region IPagerViewModel

        /// <summary>
        /// The panel name comes from the resource strings rather than being fixed in code.
        /// </summary>
        public string Name => AppResources.Properties.Resources.DeploymentSettingsPanelName;

        #endregion IPagerViewModel

        #region Code Deployment

        public bool EncryptDeployment
        {
            get => ProjectManager.Instance.CurrentProject.Settings.EncryptDeployment;
            set
            {
                ProjectManager.Instance.CurrentProject.Settings.EncryptDeployment = value;
                // Every write also flags the project as changed, so the project's change state
                // reflects edits made through this panel.
                ProjectManager.Instance.ProjectChanged = true;
                this.OnPropertyChanged("EncryptDeployment");
            }
        }

        #region Code Signing

        public string CopyrightNotice
        {
            get => ProjectManager.Instance.CurrentProject.Settings.CopyrightNotice;
            set
            {
                ProjectManager.Instance.CurrentProject.Settings.CopyrightNotice = value;
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        #endregion Code Signing

        #endregion Code Deployment
    }
}
