/*
 * A string-to-int dictionary whose Add can store a shared screen count in place of the value
 * passed in. Equality holds against any IExtendedDictionary<string, int> with the same count, the
 * same keys and equal values for each key.
 */
using System.Linq;
using System.Collections.Generic;

namespace WpfTagControlLibrary
{
    public class ExtendedDictionary : IExtendedDictionary<string, int>
    {
        private int _selectedScreensCount;

        public void SetSelectedScreensCount(int screenCount)
        {
            _selectedScreensCount = screenCount;
        }

        public override void Add(string key, int value)
        {
            // A count of zero means none was set, so the caller's value is kept. For example,
            // Add("x", 1) passes 1; after SetSelectedScreensCount(3), Add("x", 1) passes 3.
            var totalScreens = _selectedScreensCount == 0 ? value : _selectedScreensCount;
            base.DoAddEntry(key, totalScreens);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IExtendedDictionary<string, int>;
            return other != null &&
                   Count == other.Count &&
                   !Keys.Except(other.Keys).Any() &&
                   this.ToList().All(pair => EqualityComparer<int>.Default.Equals(pair.Value, other[pair.Key]));
        }

        public override int GetHashCode()
        {
            return -_selectedScreensCount.GetHashCode() ^ base.GetHashCode();
        }
    }
}
