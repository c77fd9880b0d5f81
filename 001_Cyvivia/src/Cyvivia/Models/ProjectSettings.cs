using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Cyvivia.Classes;
using Xceed.Wpf.Toolkit;

namespace Cyvivia.Models
{
    /// <summary>
    /// Stores one recent color as its color text and name, both written as attributes.
    /// </summary>
    [Serializable()]
    public struct SerializeableColor
    {
        [XmlAttribute]
        public string Color { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable()]
    public struct PreviewSettingsStruct
    {
        [XmlAttribute]
        public double ResWidth { get; set; }
        [XmlAttribute]
        public double ResHeight { get; set; }
        [XmlAttribute]
        public double Zoom { get; set; }
        [XmlAttribute]
        public double Density { get; set; }
    }

    [Serializable()]
    public class ProjectSettings
    {
        [XmlIgnore]
        public ObservableCollection<ColorItem> RecentColors
        {
            // Built on first read from the serialized list. If this is read before the file's
            // values are loaded, an empty collection is cached, and colors loaded afterwards are
            // not picked up.
            get
            {
                if (_recentColors == null)
                {
                _recentColors = DeserializeRecentColors();
                }
                return _recentColors;
            }

            set
            {
                _recentColors = value;
            }
        }
        ObservableCollection<ColorItem> _recentColors;

        public ObservableCollection<SerializeableColor> SerializeableRecentColors;

        /// <summary>
        /// If RecentColors was never read, _recentColors is still null and the serialized list
        /// keeps its loaded values. Otherwise the list is cleared and rebuilt, in order, from the
        /// current ColorItems.
        /// </summary>
        private void SerializeRecentColors()
        {
            if (_recentColors == null)
            {
                return;
            }

            SerializeableRecentColors.Clear();

            foreach (ColorItem colorItem in RecentColors)
            {
                SerializeableColor sc = new SerializeableColor() { Color = colorItem.Color.ToString(), Name = colorItem.Name };
                SerializeableRecentColors.Add(sc);
            }            
        }

        /// <summary>
        /// Used to filter which screens appear in the list depending on the name text.
        /// </summary>
        [XmlIgnore] // this is a UI element and should not be serialized.
        public string ScreenFilterTerm { get; set; }

        // Stores the width and height of the displayed screen
        public PreviewSettingsStruct PreviewSettings { get; set; }
       
        public bool EncryptDeployment { get; set; }

        public string CopyrightNotice { get; set; }

        /// <summary>
        /// Compares all four fields, and only a difference sets
        /// ProjectManager.Instance.ProjectChanged and stores the new struct. Setting the same
        /// values again, for example 480 x 756 at zoom 1.0, leaves the flag alone. Because
        /// PreviewSettings is a struct property, callers pass a whole new struct rather than
        /// editing one field in place.
        /// </summary>
        public void SetPreviewSettings(PreviewSettingsStruct previewSettings)
        {
            if (this.PreviewSettings.ResWidth != previewSettings.ResWidth ||
                this.PreviewSettings.ResHeight != previewSettings.ResHeight ||
                this.PreviewSettings.Zoom != previewSettings.Zoom ||
                this.PreviewSettings.Density != previewSettings.Density)
            {
                ProjectManager.Instance.ProjectChanged = true;
                this.PreviewSettings = previewSettings;
            }
        }

        /// <summary>
        /// Parses each stored color string with the WPF ColorConverter; a string it cannot parse
        /// makes the conversion throw.
        /// </summary>
        private ObservableCollection<ColorItem> DeserializeRecentColors()
        {
            ObservableCollection<ColorItem> colors = new ObservableCollection<ColorItem>();

            foreach (SerializeableColor sc in SerializeableRecentColors)
            {
                colors.Add(new ColorItem((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(sc.Color), sc.Name));
            }
            return colors;
        }

        public ProjectSettings()
        {
            SerializeableRecentColors = new ObservableCollection<SerializeableColor>();
            // The default preview is 480 wide by 756 high, at zoom 1.0 and density 1.0.
            PreviewSettings = new PreviewSettingsStruct() { ResHeight = 756, ResWidth = 480, Density = 1.0, Zoom = 1.0};
        }

        public void PrepareForSerialization()
        {
            SerializeRecentColors();
        }
    }
}
