/*
 * Edits a project's list of per-vendor scanner settings, keeping `ScannerVendors` aligned by index
 * with that list. `Create` offers only vendors not yet configured, builds a default setting for
 * the chosen one and shows the vendor-specific profile dialog. The setting is stored only if that
 * dialog is confirmed. `Edit` works on a deep clone and writes it back only on confirm, so
 * cancelling leaves the stored setting unchanged. Each stored change sets the project-changed
 * flag. A `SelectedIndex` of -1 means no selection and disables Delete and Edit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AppResources;
using Cyvivia.Classes;
using Cyvivia.Views.Dialogs;
using Symbology_Shared;
using Symbology_Shared.Bluebird;
using Symbology_Shared.Camera;
using Symbology_Shared.Casio;
using Symbology_Shared.CipherLab;
using Symbology_Shared.DataLogic;
using Symbology_Shared.EMDK;
using Symbology_Shared.Honeywell;
using Symbology_Shared.InfinitePeripheral;
using Symbology_Shared.Koamtac;
using Symbology_Shared.M3Mobile;
using Symbology_Shared.Panasonic;
using Symbology_Shared.PointMobile;
using Symbology_Shared.RFID;
using Symbology_Shared.Seuic;

namespace Cyvivia.ViewModels
{
    public class ScannerViewModel : ViewModelBase
    {
        /// <summary>
        /// Vendors offered for new settings. `Except` compares these strings with each setting's
        /// `Vendor`, so they must match the names used in both switch statements below. Being
        /// static, the list is shared by every instance and is sorted in place when the vendor
        /// dialog opens.
        /// </summary>
        private readonly static List<string> _supportVendorlist = new List<string>{
            "Bluebird",
            "Datalogic",
            "Honeywell",
            "Zebra",
            "Casio",
            "CipherLab",
            "Panasonic",
            "Point Mobile",
            "Seuic",
            "Zebra RFID",
            "M3 Mobile",
            "Camera",
            "Infinite Peripherals"
        };

        /// <summary>
        /// Kept by reference from the caller, so `Create`, `Delete` and `Edit` change the caller's
        /// list directly.
        /// </summary>
        private List<ScannerSetting> _scannerSettinglist;
        /// <summary>
        /// Entry i is the vendor of `_scannerSettinglist[i]`; every add or remove must touch both
        /// lists at the same index.
        /// </summary>
        public ObservableCollection<string> ScannerVendors { get; set; }

        private int _selectedIndex;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; OnPropertyChanged(); }
        }

        public ICommand NewCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand EditCommand { get; set; }

        public ScannerViewModel(List<ScannerSetting> scannerSettinglist)
        {
            // Each entry's `Vendor` is read next, so a null list or null entry is rejected before
            // that.
            if (scannerSettinglist == null || scannerSettinglist.Any(item => item == null))
                throw new ArgumentNullException();

            _scannerSettinglist = scannerSettinglist;
            ScannerVendors = new ObservableCollection<string>(_scannerSettinglist.Select(setting => setting.Vendor));
            SelectedIndex = -1;

            // New stays enabled while at least one supported vendor has no setting; once all
            // thirteen are present, `Except` is empty and New is disabled.
            NewCommand = new RelayCommand(p1 => Create(), p2 => _supportVendorlist.Except(ScannerVendors).Any());
            // Delete and Edit index both lists with `SelectedIndex`, so they are only enabled
            // while an item is selected.
            DeleteCommand = new RelayCommand(p1 => Delete(), p2 =>  SelectedIndex != -1);
            EditCommand = new RelayCommand(p1 => Edit(), p2 => SelectedIndex != -1);
        }

        private void Create()
        {
            string vendor;
            if (ShowSelectScannerVendorDialog(out vendor))
            {
                var setting = CreateScannerSetting(vendor);
                // The new setting is discarded if the profile dialog is cancelled.
                if (ShowScannerEditDialog(setting))
                {
                    _scannerSettinglist.Add(setting);
                    ScannerVendors.Add(vendor);
                    // Selects the item just appended, which is always last.
                    SelectedIndex = ScannerVendors.Count - 1;
                    ProjectManager.Instance.ProjectChanged = true;
                }
            }
        }

        private void Delete()
        {
            // Both lists lose the same index to stay aligned.
            _scannerSettinglist.RemoveAt(SelectedIndex);
            ScannerVendors.RemoveAt(SelectedIndex);
            // Selection moves to the last remaining item; when the list becomes empty this gives 0
            // - 1 = -1, which disables Delete and Edit.
            SelectedIndex = _scannerSettinglist.Count - 1;
            ProjectManager.Instance.ProjectChanged = true;
        }

        private void Edit()
        {
            // The dialog edits this copy, so the stored setting changes only if the user confirms.
            var setting = _scannerSettinglist[SelectedIndex].DeepClone();
            if (ShowScannerEditDialog(setting))
            {
                // Replaced at the same index; the vendor name is unchanged, so `ScannerVendors`
                // needs no update.
                _scannerSettinglist[SelectedIndex] = setting;
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        /// <summary>
        /// Maps a vendor name to a new default settings object; an unmatched name throws
        /// `ArgumentException`.
        /// </summary>
        private ScannerSetting CreateScannerSetting(string vendor)
        {
            switch (vendor)
            {
                case "Zebra":
                    return new SymbologySettings();
                case "Datalogic":
                    return new DataLogicScannerSetting();
                case "Honeywell":
                    return new HoneywellScannerSetting();
                case "Bluebird":
                    return new BluebirdScannerSetting();
                case "Casio":
                    return new CasioScannerSettings();
                case "CipherLab":
                    return new CipherLabScannerSetting();
                case "Koamtac":
                    return new KoamtacScannerSettings();
                case "Panasonic":
                    return new PanasonicScannerSettings();
                case "Point Mobile":
                    return new PointMobileScannerSettingsAll();
                case "Seuic":
                    return new SeuicScannerSettings();
                case "Zebra RFID":
                    return new RfidScannerSettings();
                case "M3 Mobile":
                    return new M3MobileScannerSettings();
                case "Camera":
                    return new CameraScannerSettings();
                case "Infinite Peripherals":
                    return new IPCScannerSettings();
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Builds the vendor-specific view model used as the profile dialog's `DataContext`. The
        /// first branches use direct casts, which throw if the setting's type does not match. The
        /// later ones use `as`, which passes null instead.
        /// </summary>
        private object CreateVendorScannerViewModel(ScannerSetting setting)
        {
            switch (setting.Vendor)
            {
                case "Zebra":
                    return new ZebraEMDK63ScannerProfileViewModel((SymbologySettings)setting);
                case "Datalogic":
                    return new DatalogicScannerProfileViewModel((DataLogicScannerSetting)setting);
                case "Honeywell":
                    return new HoneywellScannerProfileViewModel((HoneywellScannerSetting)setting);
                case "Bluebird":
                    return new BluebirdScannerProfileViewModel((BluebirdScannerSetting)setting);
                case "Casio":
                   return new CasioScannerProfileViewModel((CasioScannerSettings)setting);
                case "CipherLab":
                   return new CipherLabScannerProfileViewModel((CipherLabScannerSetting)setting);
                case "Koamtac":
                   return new KoamtacScannerProfileViewModel((KoamtacScannerSettings)setting);
                case "Panasonic":
                   return new PanasonicScannerProfileViewModel(setting as PanasonicScannerSettings);
                case "Point Mobile":
                   return new PointMobileTabbedScannerProfileViewModel(setting as PointMobileScannerSettingsAll);
                case "Seuic":
                   return new SeuicScannerProfileViewModel(setting as SeuicScannerSettings);
                case "Zebra RFID":
                   return new RfidScannerProfileViewModel(setting as RfidScannerSettings);
                case "M3 Mobile":
                   return new M3MobileScannerProfileViewModel(setting as M3MobileScannerSettings);
                case "Camera":
                   return new CameraScannerProfileViewModel(setting as CameraScannerSettings);
                case "Infinite Peripherals":
                   return new IPCScannerProfileViewModel(setting as IPCScannerSettings);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Returns false and sets vendor to `string.Empty` when the dialog is not confirmed.
        /// </summary>
        private bool ShowSelectScannerVendorDialog(out string vendor)
        {
            var selectScannerVendorDialog = new SelectScannerVendorDialog
            {
                Owner = System.Windows.Application.Current.MainWindow,
            };

            // Sorts the shared list in place so the dialog shows vendors alphabetically.
            _supportVendorlist.Sort();
            // Only vendors without an existing setting are offered, so each vendor has at most one
            // setting.
            selectScannerVendorDialog.LoadData(_supportVendorlist.Except(ScannerVendors));
            // `ShowDialog` returns a nullable bool; both null and false count as cancel.
            if (selectScannerVendorDialog.ShowDialog() == true)
            {
                vendor = selectScannerVendorDialog.SelectedVendor;
                return true;
            }
            else
            {
                vendor = string.Empty;
                return false;
            }
        }

        private bool ShowScannerEditDialog(ScannerSetting setting)
        {
            // The vendor view model wraps the very setting passed in, so dialog edits land in that
            // object.
            var scannerProfile = new ScannerProfileDialog
            {
                Owner = System.Windows.Application.Current.MainWindow,
                DataContext = CreateVendorScannerViewModel(setting)
            };

            return scannerProfile.ShowDialog() == true;
        }
    }
}
