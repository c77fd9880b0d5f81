/*
 * Ties one symbology's enabled flag to a shared list. Turning Enabled on adds the symbology to the
 * list and turning it off removes it, so the list tracks toggles made through this wrapper.
 */
using System.Collections.Generic;
using Symbology_Shared.Camera;

namespace Cyvivia.ViewModels
{
    public class CameraScannerSymbologySetting
    {
        #region Fields
        /// <summary>
        /// Holds a reference to the caller's list, which FlushToModel changes directly, so other
        /// holders of that list see each toggle.
        /// </summary>
        IList<CameraScannerSymbologies> container;
        bool _enabled;
        #endregion

        #region Constructors
        public CameraScannerSymbologySetting(IList<CameraScannerSymbologies> container, CameraScannerSymbologies symbology, bool enabled)
        {
            this.container = container;
            Symbology = symbology;
            _enabled = enabled;
        }
        #endregion      

        #region Public Properties
        public CameraScannerSymbologies Symbology { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                // Assigning the current value again does nothing, and the constructor's starting
                // value never changes the list.
                if (value != _enabled)
                {
                    _enabled = value;
                    FlushToModel();
                }
            }
        }
        #endregion

        private void FlushToModel()
        {
            // The Contains checks keep the list from gaining duplicates.
            if (_enabled && !container.Contains(Symbology))
            {
                container.Add(Symbology);
                return;
            }
            if (!_enabled && container.Contains(Symbology))
            {
                container.Remove(Symbology);
                return;
            }
        }
    }
}
