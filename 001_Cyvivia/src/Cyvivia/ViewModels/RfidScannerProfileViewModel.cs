/*
 * Wraps an RfidScannerSettings instance for binding and exposes three things from its general RFID
 * settings: the data format as an int, the SGTIN include-filter flag, and whether the filter
 * option is shown.
 */
using System.Windows;

using Symbology_Shared.RFID;

namespace Cyvivia.ViewModels
{
    internal class RfidScannerProfileViewModel : ViewModelBase
    {
        #region private/protected
        private RfidScannerSettings _settings;
        #endregion

        #region Ctor's
        public RfidScannerProfileViewModel(RfidScannerSettings settings)
        {
            // A null settings object is rejected at construction, so every property can
            // dereference _settings without checks.
            _settings = settings ?? throw new System.ArgumentNullException();
        }
        #endregion

        // settings
        public int DataFormat
        {
            get
            {
                // The enum is exposed as its underlying integer and cast back in the setter, and a
                // C# enum cast accepts any int value.
                return (int)_settings.RfidGeneralSettings.DataFormat;
            }
            set
            {
                _settings.RfidGeneralSettings.DataFormat = (Symbology_Shared.RFID.DataFormats)value;
                OnPropertyChanged(nameof(DataFormat));
                // IncludeFilterVisibility is derived from DataFormat, so its change is raised as
                // well. Without it, bound controls would keep the old visibility.
                OnPropertyChanged(nameof(IncludeFilterVisibility));
            }
        }

        public bool IncludeFilter
        {
            get { return _settings.RfidGeneralSettings.SgtinIncludeFilter; }
            set
            {
                _settings.RfidGeneralSettings.SgtinIncludeFilter = value;
                OnPropertyChanged(nameof(IncludeFilter));
            }
        }

        public Visibility IncludeFilterVisibility
        {
            get
            {
                // Only the Sgtin96 format shows the include filter; every other format collapses
                // it.
                return (_settings.RfidGeneralSettings.DataFormat == Symbology_Shared.RFID.DataFormats.Sgtin96)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
    }
}
