/*
 * A settings page control with a fixed display name; ToString returns that name, so a list that
 * shows the control as an item displays "Client Settings" instead of the type name.
 */
using System.Windows;
using System.Windows.Controls;
using AppResources;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ClientSettingsView.xaml
    /// </summary>
    public partial class ClientSettingsView : UserControl
    {
        #region Properties

        public string ItemName { get; private set; }

        #endregion

        #region Constructor
        public ClientSettingsView()
        {
            InitializeComponent();
            ItemName = "Client Settings";
        }

        #endregion

        #region Override methods

        public override string ToString()
        {
            return ItemName;
        }

        #endregion
    }
}
