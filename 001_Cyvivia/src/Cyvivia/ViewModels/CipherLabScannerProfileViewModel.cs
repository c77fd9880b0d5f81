using System;
using Symbology_Shared.CipherLab;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// View model of the CipherLab scanner settings page. It reads and writes through the settings
    /// object it is given.
    /// </summary>
    class CipherLabScannerProfileViewModel : ViewModelBase
    {
        private CipherLabScannerSetting _setting;

        public CipherLabScannerProfileViewModel(CipherLabScannerSetting setting)
        {
            _setting = setting ?? throw new ArgumentNullException();
        }

        public int AddonRedundancy
        {
            get { return _setting.AddonRedundancy; }
            set
            {
                _setting.AddonRedundancy = value;
                OnPropertyChanged("AddonRedundancy");
            }
        }

        public int IlluminationPowerLevel
        {
            get { return _setting.IlluminationPowerLevel; }
            set
            {
                _setting.IlluminationPowerLevel = value;
                OnPropertyChanged("IlluminationPowerLevel");
            }
        }
    }
}
