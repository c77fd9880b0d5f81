using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WpfTagControlLibrary
{
    /// <summary>
    /// A dictionary that a list can show: it tells its ItemsSource when it changes. Subclasses
    /// decide what Add stores and store it through DoAddEntry.
    /// </summary>
    public abstract class IExtendedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged
    {
        private readonly Dictionary<TKey, TValue> _entries = new Dictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _entries.Count;

        public IEnumerable<TKey> Keys => _entries.Keys;

        public TValue this[TKey key] => _entries[key];

        public virtual void Add(TKey key, TValue value)
        {
            DoAddEntry(key, value);
        }

        /// <summary>
        /// Adds the entry, or replaces the value of a key already there.
        /// </summary>
        protected void DoAddEntry(TKey key, TValue value)
        {
            _entries[key] = value;
            OnChanged();
        }

        public bool Remove(TKey key)
        {
            if (!_entries.Remove(key))
            {
                return false;
            }
            OnChanged();
            return true;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnChanged()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
