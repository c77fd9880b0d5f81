using System;
using Symbology_Shared.Honeywell;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// View model of the Honeywell scanner settings page. It reads and writes through the settings
    /// object it is given.
    /// </summary>
    class HoneywellScannerProfileViewModel : ViewModelBase
    {
        private HoneywellScannerSetting _setting;

        public HoneywellScannerProfileViewModel(HoneywellScannerSetting setting)
        {
            _setting = setting ?? throw new ArgumentNullException();
        }

        public int Timeout
        {
            get { return _setting.Timeout; }
            set
            {
                _setting.Timeout = value;
                OnPropertyChanged("Timeout");
            }
        }
    }
}
