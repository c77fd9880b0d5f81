using System;
using Symbology_Shared.CipherLab;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// View model of the CipherLab scanner settings page. It reads and writes through the settings
    /// object it is given, which holds no option of its own yet, so there is nothing to expose.
    /// </summary>
    class CipherLabScannerProfileViewModel : ViewModelBase
    {
        private CipherLabScannerSetting _setting;

        public CipherLabScannerProfileViewModel(CipherLabScannerSetting setting)
        {
            _setting = setting ?? throw new ArgumentNullException();
        }
    }
}
