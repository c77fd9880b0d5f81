/*
 * Builds one toggle per member of the scanner symbology enum and marks it enabled when the
 * settings' symbology list already holds that member. The toggles are then ordered by the string
 * an enum helper returns for each member. Every toggle shares the same settings list, so changing
 * Enabled adds or removes its symbology there at once, with no separate save step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Symbology_Shared;
using Symbology_Shared.InfinitePeripheral;

namespace Cyvivia.ViewModels
{
    class IPCScannerProfileViewModel : ViewModelBase
    {
        public ObservableCollection<IPCScannerSymbologySetting> Symbologies { get; set; } = new ObservableCollection<IPCScannerSymbologySetting>();
        public IPCScannerProfileViewModel(IPCScannerSettings ipcScannerSettings)
        {
            //Load Symbologies 
            var t = typeof(IPCScannerSymbologies);
            var underlyingType = Enum.GetUnderlyingType(t);
            var values = Enum.GetValues(t);
            for (int i = 0; i < values.Length; i++)
            {
                // Takes each value through the underlying integral type and casts it back, so each
                // enum member is visited once in GetValues order.
                IPCScannerSymbologies symValue = (IPCScannerSymbologies)Convert.ChangeType(values.GetValue(i), underlyingType);
                Symbologies.Add(new IPCScannerSymbologySetting(ipcScannerSettings.SymbologySettings, symValue, ipcScannerSettings.SymbologySettings.Contains(symValue)));
            }

            //Sort symbology by displayed value
            var sortedSymbologies = Symbologies.OrderBy(n => EnumHelpers.GetEnumMemberAttrValue(typeof(IPCScannerSymbologies), n.Symbology));
            // The sorted copy replaces the collection filled above, and that first instance is
            // dropped.
            Symbologies = new ObservableCollection<IPCScannerSymbologySetting>(sortedSymbologies);

        }
    }

    public class IPCScannerSymbologySetting 
    {
        /// <summary>
        /// The settings list shared by every toggle from the same profile; edits here change the
        /// settings object directly.
        /// </summary>
        private readonly IList<IPCScannerSymbologies> _container;
        private bool _enabled;

        public IPCScannerSymbologySetting(IList<IPCScannerSymbologies> container, IPCScannerSymbologies symbology, bool enabled)
        {
            _container = container;
            Symbology = symbology;
            _enabled = enabled;
        }

        public IPCScannerSymbologies Symbology { get; set; }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                // Flushes only on an actual change, so assigning the current value leaves the list
                // untouched.
                if (value != _enabled)
                {
                    _enabled = value;
                    FlushToModel();
                }
            }
        }

        private void FlushToModel()
        {
            if (_enabled)
            {
                // The Contains check stops enabling an already present symbology from adding a
                // second copy.
                if (!_container.Contains(Symbology))
                {
                    _container.Add(Symbology);
                }
            }
            else
            {
                // Remove takes out only the first match, which with the guard above is the only
                // one this class adds.
                if (_container.Contains(Symbology))
                {
                     _container.Remove(Symbology);
                }
            }
        }
    }
}
