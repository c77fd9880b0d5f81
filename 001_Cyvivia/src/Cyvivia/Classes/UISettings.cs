/*
 * Holds UI layout settings in one lazily created instance that raises property-change
 * notifications through its base class. Each setter stores and notifies only when the value
 * differs. ResetToDefaults passes the defaults through the setters, so bound views see each value
 * that changed.
 */
using System.Xml.Serialization;

namespace Cyvivia.Classes
{
    /// <summary>
    /// Class for handling user UI-related appearance settings.
    /// </summary>
	public class UISettings : NotifyPropertyChanged
    {
        private static UISettings _instance;

        /// <summary>
        /// Starts at -1 and ResetToDefaults sets it back to -1.
        /// </summary>
        private double _screens_screenListWidth = -1;
        private double _screens_nativeScreenWidthRemainderPercentage = 0.5;
        
        private bool _screens_propertiesIsVisible = true;

        /// <summary>
        /// Private, so instances come only from Instance.
        /// </summary>
        private UISettings()
        {}

        public static UISettings Instance
        {
            get
            {
                // Created on first access; later calls return the same object.
                if(_instance == null)
                {
                    _instance = new UISettings();
                }

                return _instance;
            }
        }

        public double Screens_ScreenListWidth
        {
            get
            {
                return _screens_screenListWidth;
            }
            set
            {
                // Compared exactly, so assigning an equal value raises no notification.
                if(_screens_screenListWidth != value)
                {
                    _screens_screenListWidth = value;
                    OnPropertyChanged(() => Screens_ScreenListWidth);
                }
            }
        }

        public double Screens_nativeScreenWidthRemainderPercentage
        {
            get
            {
                return _screens_nativeScreenWidthRemainderPercentage;
            }
            set
            {
                if (_screens_nativeScreenWidthRemainderPercentage != value)
                {
                    _screens_nativeScreenWidthRemainderPercentage = value;
                    OnPropertyChanged(() => Screens_nativeScreenWidthRemainderPercentage);
                }
            }
        }

        public bool Screens_propertiesIsVisible
        {
            get
            {
                return _screens_propertiesIsVisible;
            }
            set
            {
                if (_screens_propertiesIsVisible != value)
                {
                    _screens_propertiesIsVisible = value;
                    OnPropertyChanged(() => Screens_propertiesIsVisible);
                }
            }
        }

        internal void ResetToDefaults()
        {
            // These values match the field initializers, so a reset restores the state of a fresh
            // instance.
            Screens_nativeScreenWidthRemainderPercentage = 0.5;
            Screens_ScreenListWidth = -1;
            Screens_propertiesIsVisible = true;
        }
    }
}
