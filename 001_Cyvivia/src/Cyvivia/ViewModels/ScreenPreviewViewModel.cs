/*
 * Holds the settings for a simulated screen preview (a pixel resolution, a zoom factor and a pixel
 * density) and derives the on-screen display size and scale from them. The text properties parse
 * user input and throw ArgumentException when the value is unparsable or out of range. The numeric
 * setters raise change notifications for each derived property that depends on them. Settings
 * round-trip through PreviewSettingsStruct: ExportSettings copies the backing fields, and
 * ImportSettings applies each field only if it passes its own range check.
 */
using Cyvivia.Models;
using System;
using System.Globalization;

namespace Cyvivia.ViewModels
{
    public class ScreenPreviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Minimum screen size exposed through ScreenMinWidth and ScreenMinHeight; the constructor
        /// starts both at MinSideLength.
        /// </summary>
        private int _minWidth;
        private int _minHeight;

        /// <summary>
        /// Zoom limits in percent, enforced only by the ZoomText setter; Zoom itself stores a
        /// fraction, so 25–300 here means 0.25–3.0.
        /// </summary>
        private const int MinZoom = 25;
        private const int MaxZoom = 300;

        public const double MinDensity = 0.25;
        public const double MaxDensity = 5.0;

        public const int MinSideLength = 128;

        public ScreenPreviewViewModel()
        {
            _minHeight = MinSideLength;
            _minWidth = MinSideLength;
        }

        /// <summary>
        /// Reads the backing fields directly, so no notifications are raised and values are copied
        /// as stored.
        /// </summary>
        public PreviewSettingsStruct ExportSettings()
        {
            return new PreviewSettingsStruct
            {
                ResHeight = _resolutionHeight,
                ResWidth = _resolutionWidth,
                Density = _density,
                Zoom = _zoom
            };
        }

        /// <summary>
        /// Each field is checked on its own, and one outside its range is skipped so the current
        /// value stays; a partly bad struct still applies its good fields. Zoom is checked as a
        /// fraction from 0 to 3 inclusive, not in percent.
        /// </summary>
        public void ImportSettings(PreviewSettingsStruct settings)
        {
            if (settings.ResWidth >= MinSideLength)
            {
                ResolutionWidth = settings.ResWidth;
            }

            if (settings.ResHeight >= MinSideLength)
            {
                ResolutionHeight = settings.ResHeight;
            }

            if (settings.Zoom >= 0d && settings.Zoom <= 3d)
            {
                Zoom = settings.Zoom;
            }

            if (settings.Density >= MinDensity && settings.Density <= MaxDensity)
            {
                Density = settings.Density;
            }
        }

        private double _zoom = 1.0;

        public double Zoom
        {
            get
            {
                return _zoom;
            }
            set
            {
                // Notifications fire only on a real change, and every property computed from zoom
                // is refreshed with it.
                if (_zoom != value)
                {
                    _zoom = value;
                    OnPropertyChanged("Zoom");
                    OnPropertyChanged("ZoomText");
                    OnPropertyChanged("DisplayHeight");
                    OnPropertyChanged("DisplayWidth");
                    OnPropertyChanged("DisplayScale");
                }
            }
        }

        public string ZoomText
        {
            get
            {
                // Shows zoom as a percentage, so 1.5 gives "150".
                return (_zoom*100.0).ToString();
            }
            set
            {
                // Input is read as a percentage: "150" passes and sets Zoom to 1.5, while "20" or
                // non-numeric text throws before anything changes.
                if (!double.TryParse(value, out double newValue) || newValue > MaxZoom || newValue < MinZoom)
                {
                    throw new ArgumentException(string.Format("Zoom must be between {0} - {1}%", MinZoom, MaxZoom));
                }

                Zoom = (newValue / 100.0);
            }
        }

        private double _resolutionWidth = 480.0;

        public double ResolutionWidth
        {
            get
            {
                return _resolutionWidth;
            }
            set
            {
                if (_resolutionWidth != value)
                {
                    // Only negative values throw; widths below MinSideLength are accepted here,
                    // since that floor is applied only in ImportSettings.
                    if (value < 0.0)
                    {
                        throw new ArgumentException(string.Format("Min width is {0}", MinSideLength));
                    }

                    _resolutionWidth = value;
                    OnPropertyChanged("ResolutionWidth");
                    OnPropertyChanged("DisplayWidth");
                }
            }
        }

        private double _resolutionHeight = 756.0;

        public double ResolutionHeight
        {
            get
            {
                return _resolutionHeight;
            }
            set
            {
                if (_resolutionHeight != value)
                {
                    if (value < 0.0)
                    {
                        throw new ArgumentException(string.Format("Min height is {0}", MinSideLength));
                    }

                    _resolutionHeight = value;
                    OnPropertyChanged("ResolutionHeight");
                    OnPropertyChanged("DisplayHeight");
                }
            }
        }

        public double DisplayHeight
        {
            get
            {
                return ResolutionHeight * Zoom;
            }
            set
            {
                // Converts a displayed size back to pixels: with Zoom 1.5, setting 720 stores
                // ResolutionHeight 480.
                ResolutionHeight = (value / Zoom);
            }
        }

        public double DisplayWidth
        {
            get
            {
                return ResolutionWidth * Zoom;
            }
            set
            {
                ResolutionWidth = (value / Zoom);
            }
        }

        private double _density = 1.0;

        public double Density
        {
            get
            {
                return _density;
            }
            set
            {
                // Unlike Zoom, notifications are raised on every set, even when the value is
                // unchanged.
                _density = value;
                OnPropertyChanged("Density");
                OnPropertyChanged("DensityText");
                OnPropertyChanged("DisplayScale");
            }
        }

        public string DensityText
        {
            get
            {
                return _density.ToString();
            }
            set
            {
                // Parses with NumberStyles.Any in the current culture, so group separators and
                // signs are allowed; the result must still lie within 0.25–5.0.
                if (!double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out double newValue) || newValue > MaxDensity || newValue < MinDensity)
                {
                    throw new ArgumentException(string.Format("Density must be between {0} - {1}", MinDensity, MaxDensity));
                }

                Density = newValue;
            }
        }

        public double DisplayScale
        {
            get
            {
                // Combined scale: Zoom 1.5 with density 2 gives 3. It is refreshed by both the
                // Zoom and Density setters.
                return Zoom *_density;
            }
        }

        public int ScreenMinWidth
        {
            get
            {
                return _minWidth;
            }
            set
            {
                // Raises a notification on every set, with no range check.
                _minWidth = value;
                OnPropertyChanged(nameof(ScreenMinWidth));
            }
        }

        public int ScreenMinHeight
        {
            get
            {
                return _minHeight;
            }
            set
            {
                _minHeight = value;
                OnPropertyChanged(nameof(ScreenMinHeight));
            }
        }
    }
}
