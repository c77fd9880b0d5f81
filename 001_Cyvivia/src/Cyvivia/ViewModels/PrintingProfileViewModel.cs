/*
 * Binds a host profile's printing settings (printer type, serial port, baud rate, data bits,
 * parity, stop bits) to the view, writing each change straight into Profile.Printing or the
 * profile's printer type. Setting Profile fills the cached parity and stop-bit values and adds the
 * profile's port to the port list. Each changing setter raises a notification, and both
 * OnPropertyChanged overrides then run UpdateProfileCommand, which assigns Profile to the current
 * project and flags the project as changed. Except PrinterTypeLocalized, the binding getters
 * dereference Profile directly, so Profile must be set before they are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Cyvivia.Classes;
using HostProfiles_Shared;
using AppResources.Properties;
using System.Linq;

namespace Cyvivia.ViewModels {
    using Resources = AppResources.Properties.Resources;
    #region Profile6VM
    public class PrintingProfileViewModel : ViewModelBase
    {
        private HostProfile _profile;
        /// <summary>
        /// The printer type setter matches these localized strings by exact equality, so the list
        /// and that setter must use the same resource values.
        /// </summary>
        public List<string> PrinterTypesList { get; set; } = new List<string>() { Resources.None, Resources.Bluetooth, Resources.Serial };
        /// <summary>
        /// Starts with five fixed ports; the Profile and SerialPort setters append any other
        /// non-blank port so the current one can be selected.
        /// </summary>
        public ObservableCollection<string> SerialPortArray { get; set; } = new ObservableCollection<string>() { "COM1", "COM2", "COM3", "COM4", "COM5" };

        public PrintingProfileViewModel()
        {
            DataBitsArray = new int[] { 7, 8 };
            StopBitsArray = new double[] { 1, 1.5, 2 };

            // Index-aligned with _parities: entry i here is the display text for stored key i
            // there, e.g. index 1 is Parity_Even for "even".
            ParityArray = new string[] { Resources.None, Resources.Parity_Even, Resources.Parity_Odd, Resources.Parity_Mark, Resources.Parity_Space };
        }

        public HostProfile Profile
        {
            get { return _profile; }
            set
            {
                if (_profile != value)
                {
                    _profile = value;
                    if (_profile != null)
                    {
                        // Writes the backing fields rather than the properties, so loading a
                        // profile raises no notification and does not run UpdateProfileCommand.
                        // Example: stored "odd" is index 2 in _parities, giving ParityArray[2],
                        // Parity_Odd.
                        _parity = ParityArray[Array.IndexOf(_parities, _profile.Printing.Parity)];
                        _stopBits = _profile.Printing.StopBits;
                        // Null or blank ports are never added to the list.
                        if (!string.IsNullOrWhiteSpace(_profile.Printing.Port))
                        {
                            if (!SerialPortArray.Contains(_profile.Printing.Port))
                            {
                                SerialPortArray.Add(_profile.Printing.Port);
                            }
                        }
                    }
                }
            }
        }

        public int[] DataBitsArray { get; private set; }
        public double[] StopBitsArray { get; private set; }
        public string[] ParityArray { get; private set; }

        #region Bindings
        public string SerialPort
        {
            get { return Profile.Printing.Port; }
            set
            {
                if (value != Profile.Printing.Port)
                {
                    // A blank value is still stored on the profile below; it is only kept out of
                    // the list.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        if (!SerialPortArray.Contains(value))
                        {
                            SerialPortArray.Add(value);
                        }
                    }

                    Profile.Printing.Port = value;
                    OnPropertyChanged(() => SerialPort);
                }
            }
        }

        public long BaudRate
        {
            get { return Profile.Printing.BaudRate; }
            set
            {
                if (value != Profile.Printing.BaudRate)
                {
                    Profile.Printing.BaudRate = value;
                    OnPropertyChanged(() => BaudRate);
                }
            }
        }

        public int DataBits
        {
            get { return Profile.Printing.DataBits; }
            set
            {
                if (value != Profile.Printing.DataBits)
                {
                    Profile.Printing.DataBits = value;
                    OnPropertyChanged(() => DataBits);
                }
            }
        }

        /// <summary>
        /// Holds the localized display text, while the profile stores the lowercase key from
        /// _parities.
        /// </summary>
        string _parity = Resources.None;
        public string Parity
        {
            get
            { return _parity; }
            set
            {
                // Case-insensitive, so choosing the same text in another case does nothing.
                if (!_parity.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    _parity = value;
                    // Maps display text back to the key through the shared index, e.g. Parity_Mark
                    // at index 3 stores "mark".
                    Profile.Printing.Parity = _parities[Array.IndexOf(ParityArray, value)];
                    OnPropertyChanged(() => Parity);
                }
            }
        }

        /// <summary>
        /// Mirrors Profile.Printing.StopBits; stays 1 until a profile is assigned.
        /// </summary>
        double _stopBits = 1;
        public double StopBits
        {
            get { return _stopBits; }
            set
            {
                if (value != _stopBits)
                {
                    _stopBits = value;
                    Profile.Printing.StopBits = value;
                    OnPropertyChanged(() => StopBits);
                }
            }
        }

        long[] _baudRateArray = new long[] { 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
        public long[] BaudRateArray { get { return _baudRateArray; } }

        /// <summary>
        /// Lowercase keys as stored in the profile; order must match ParityArray.
        /// </summary>
        string[] _parities = new string[] { "none", "even", "odd", "mark", "space" };

        public string PrinterTypeLocalized
        {
            get
            {
                // Loads the current project's profile through the Profile setter, so the parity,
                // stop-bit and port caches are primed as well.
                if (_profile == null)
                {
                    Profile = ProjectManager.Instance.CurrentProject.Profile;
                }

                if (_profile.PrinterType == PrinterTypes.None) { return Resources.None; }
                else if (_profile.PrinterType == PrinterTypes.Bluetooth) { return Resources.Bluetooth; }
                else if (_profile.PrinterType == PrinterTypes.SerialPrinter) { return Resources.Serial; }
                // A printer type outside the three handled values shows as an empty string.
                return "";
            }
            set
            {
                var oldValue = _profile.PrinterType;
                // Text matching none of the three resources leaves the type unchanged, so no
                // notification follows.
                if (value == Resources.None) { _profile.PrinterType = PrinterTypes.None; }
                else if (value == Resources.Bluetooth) { _profile.PrinterType = PrinterTypes.Bluetooth; }
                else if (value == Resources.Serial) { _profile.PrinterType = PrinterTypes.SerialPrinter; }
                if (_profile.PrinterType != oldValue)
                {
                    OnPropertyChanged(() => PrinterTypeLocalized);
                }
            }
        }
        #endregion Bindings

        private ICommand _updateProfileCommand;
        public ICommand UpdateProfileCommand
        {
            get
            {
                if (_updateProfileCommand == null)
                {
                    // Created once on first access and reused; running it copies this profile
                    // reference into the current project and sets ProjectChanged.
                    _updateProfileCommand = new RelayCommand(
                        p =>
                        {
                            ProjectManager.Instance.CurrentProject.Profile = Profile;
                            ProjectManager.Instance.ProjectChanged = true;
                        }, null);
                }
                return _updateProfileCommand;
            }
        }

        /// <summary>
        /// Every expression-based notification, from each binding setter here, also pushes the
        /// profile to the project.
        /// </summary>
        protected override void OnPropertyChanged<T>(Expression<Func<T>> expression)
        {
            base.OnPropertyChanged(expression);
            UpdateProfileCommand.Execute(null);
        }

        /// <summary>
        /// Name-based notifications follow the same rule, so any change raised this way also marks
        /// the project changed.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            UpdateProfileCommand.Execute(null);
        }
    }
    #endregion Profile6VM
}
