// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: a
// named colour, as a ColorPicker offers it.
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorItem
    {
        public ColorItem(Color color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color Color { get; set; }

        public string Name { get; set; }
    }
}
