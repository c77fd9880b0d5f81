/*
 * Counts sampled background colors and reports the most frequent one as a uint and as an HTML
 * color string. Each sample updates the running winner at once, so no pass over the counts is
 * needed. Before any sample, or after Reset, the winner is DefaultHostBackgroundColor.
 */
using System.Collections.Generic;

using Dorvoza.Text;

namespace Dorvoza.Screen
{
    public class ScreenHelper
    {
        const uint DefaultHostBackgroundColor = 0x333333;
        #region Properties
        /// <summary>
        /// Cached HTML form of the winner, cleared on every sample and on Reset and rebuilt on the
        /// next read.
        /// </summary>
        private string hostBackgroundColor;

        public string HostBackgroundColor
        {
            get
            {
                if (hostBackgroundColor == null)
                {
                    hostBackgroundColor = CharacterColor.CharacterColorToHTMLColor(winningColor);
                }
                return hostBackgroundColor;
            }
        }

        public uint HostBackgroundColorUint {
            get {
                return winningColor;
            }
        }

        #endregion

        #region Private members
        private Dictionary<uint, int> colorCounts = new Dictionary<uint,int>();
        private int winningCount = 0;
        private uint winningColor = DefaultHostBackgroundColor;
        #endregion

        #region Public methods

        public void AddBackgroundColorSample(TextAttribute a)
        {
            uint color = a.BackgroundRGBColor;
            AddBackgroundColorSample(color);
        }

        public void AddBackgroundColorSample(uint color)
        {
            int currentCount = 0;
            hostBackgroundColor = null;
            // TryGetValue leaves currentCount at 0 for a new color, so both branches store the
            // incremented count, 1 for a first sample.
            if (colorCounts.TryGetValue(color, out currentCount))
            {
                colorCounts[color] = ++currentCount;
            }
            else
            {
                colorCounts.Add(color, ++currentCount);
            }

            // Strictly greater, so on a tie the color that reached the count first stays: samples
            // A, B, B give A after two samples and B after the third.
            if (currentCount > winningCount)
            {
                winningCount = currentCount;
                winningColor = color;
            }
        }

        public void Reset()
        {
            hostBackgroundColor = null;
            colorCounts.Clear();
            winningCount = 0;
            winningColor = DefaultHostBackgroundColor;
        }
        #endregion
    }
}
