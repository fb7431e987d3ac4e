// Stand-in for the KZ host's IMapString (usefulLib): the script's map of texts by text key, with its own iterator;
// MapString is the plain class behind it. Elements keep the order in which they were added.
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public interface IMapString
    {
        /// <summary>Puts the iterator on the first element; false when the map is empty.</summary>
        bool InitIterator();
        /// <summary>Moves the iterator on; false when it has passed the last element.</summary>
        bool Next();
        bool IsEnd();
        string GetCurKey();
        string GetCurValue();
        uint Size();
        bool IsExist(string key);
        /// <summary>The value of key; "" when there is none.</summary>
        string GetValue(string key);
        /// <summary>Adds key, or gives an existing key the new value.</summary>
        void Add(string key, string value);
        void Remove(string key);
        void Clear();
    }

    public class MapString : IMapString
    {
        private readonly OrderedMap<string, string> _map = new OrderedMap<string, string>(StringComparer.Ordinal);

        public bool InitIterator() => _map.InitIterator();
        public bool Next() => _map.Next();
        public bool IsEnd() => _map.IsEnd();
        public string GetCurKey() => _map.Current.Key;
        public string GetCurValue() => _map.Current.Value;
        public uint Size() => (uint)_map.Count;
        public bool IsExist(string key) => _map.ContainsKey(key ?? "");
        public string GetValue(string key) => _map.TryGetValue(key ?? "", out var value) ? value : "";
        public void Add(string key, string value) => _map.Set(key ?? "", value ?? "");
        public void Remove(string key) => _map.Remove(key ?? "");
        public void Clear() => _map.Clear();
        public IEnumerable<KeyValuePair<string, string>> Items => _map.Items;
    }

    /// <summary>Pairs in the order added, found by key, walked by one iterator as the host's maps are.</summary>
    internal class OrderedMap<TKey, TValue>
    {
        private readonly List<KeyValuePair<TKey, TValue>> _items = new List<KeyValuePair<TKey, TValue>>();
        private readonly Dictionary<TKey, int> _index;
        private int _position = -1;

        public OrderedMap(IEqualityComparer<TKey> comparer)
        {
            _index = new Dictionary<TKey, int>(comparer);
        }

        public int Count => _items.Count;
        public IEnumerable<KeyValuePair<TKey, TValue>> Items => _items;

        public bool InitIterator()
        {
            _position = 0;
            return !IsEnd();
        }

        public bool Next()
        {
            if (_position < _items.Count)
                _position++;
            return !IsEnd();
        }

        public bool IsEnd() => _position < 0 || _position >= _items.Count;

        public KeyValuePair<TKey, TValue> Current
        {
            get
            {
                if (IsEnd())
                    throw new InvalidOperationException("Итератор не указывает на элемент");
                return _items[_position];
            }
        }

        public bool ContainsKey(TKey key) => _index.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value)
        {
            if (_index.TryGetValue(key, out var i))
            {
                value = _items[i].Value;
                return true;
            }
            value = default(TValue);
            return false;
        }

        public void Set(TKey key, TValue value)
        {
            if (_index.TryGetValue(key, out var i))
            {
                _items[i] = new KeyValuePair<TKey, TValue>(key, value);
                return;
            }
            _index[key] = _items.Count;
            _items.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public void Remove(TKey key)
        {
            if (!_index.TryGetValue(key, out var i))
                return;
            _items.RemoveAt(i);
            _index.Remove(key);
            for (var j = i; j < _items.Count; j++)
                _index[_items[j].Key] = j;
            if (_position > i)
                _position--;
        }

        public void Clear()
        {
            _items.Clear();
            _index.Clear();
            _position = -1;
        }
    }
}
