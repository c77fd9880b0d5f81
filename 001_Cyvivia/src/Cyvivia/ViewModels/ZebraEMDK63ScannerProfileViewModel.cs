using System;
using Symbology_Shared.EMDK;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// View model of the Zebra (EMDK) scanner settings page. It reads and writes through the settings
    /// object it is given, which holds no option of its own yet, so there is nothing to expose.
    /// </summary>
    class ZebraEMDK63ScannerProfileViewModel : ViewModelBase
    {
        private SymbologySettings _setting;

        public ZebraEMDK63ScannerProfileViewModel(SymbologySettings setting)
        {
            _setting = setting ?? throw new ArgumentNullException();
        }
    }
}
