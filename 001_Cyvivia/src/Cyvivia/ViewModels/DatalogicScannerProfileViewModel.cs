using System;
using Symbology_Shared.DataLogic;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// View model of the Datalogic scanner settings page. It reads and writes through the settings
    /// object it is given, which holds no option of its own yet, so there is nothing to expose.
    /// </summary>
    class DatalogicScannerProfileViewModel : ViewModelBase
    {
        private DataLogicScannerSetting _setting;

        public DatalogicScannerProfileViewModel(DataLogicScannerSetting setting)
        {
            _setting = setting ?? throw new ArgumentNullException();
        }
    }
}
