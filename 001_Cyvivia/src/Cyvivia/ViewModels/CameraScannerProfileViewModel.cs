/*
 * Lists every camera scanner symbology as a toggleable profile setting. Each value of
 * CameraScannerSymbologies gets one CameraScannerSymbologySetting that shares the settings'
 * SymbologySettings list and starts enabled when that list already holds it. The collection is
 * then rebuilt in order of each enum member's attribute value.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Symbology_Shared;
using Symbology_Shared.Camera;

namespace Cyvivia.ViewModels
{
    class CameraScannerProfileViewModel : ViewModelBase
    {
        public ObservableCollection<CameraScannerSymbologySetting> Symbologies { get; set; } = new ObservableCollection<CameraScannerSymbologySetting>();

        public CameraScannerProfileViewModel(CameraScannerSettings cameraScannerSettings)
        {
            var symbologies = typeof(CameraScannerSymbologies);
            var type = Enum.GetUnderlyingType(symbologies);
            var values = Enum.GetValues(symbologies);
            for (int i = 0; i < values.Length; i++)
            {
                // The value is converted to the enum's underlying integral type before being cast
                // back to CameraScannerSymbologies.
                var symbology = (CameraScannerSymbologies)Convert.ChangeType(values.GetValue(i), type);
                Symbologies.Add(new CameraScannerSymbologySetting(cameraScannerSettings.SymbologySettings, symbology, cameraScannerSettings.SymbologySettings.Contains(symbology)));
            }

            //  Sort the collection by symbology name
            var sortedSymbologies = Symbologies.OrderBy(n => EnumHelpers.GetEnumMemberAttrValue(typeof(CameraScannerSymbologies), n.Symbology));
            // A new sorted collection replaces the filled one before the constructor returns, so
            // any code reading Symbologies afterwards sees the sorted order.
            Symbologies = new ObservableCollection<CameraScannerSymbologySetting>(sortedSymbologies);
        }
    }
}
