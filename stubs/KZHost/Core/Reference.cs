// Stand-in support: a read-only reference (IReference) over a dictionary; it is an IDictionary too, since the add-in
// casts references to IDictionary, but it cannot be changed through it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    internal class Reference<TKey, TValue> : IReference<TKey, TValue>, IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _fixed;
        private readonly Func<Dictionary<TKey, TValue>> _read;

        public Reference(Dictionary<TKey, TValue> items)
        {
            _fixed = items;
        }

        /// <summary>A reference over a file: its items are read afresh on each use.</summary>
        public Reference(Func<Dictionary<TKey, TValue>> read)
        {
            _read = read;
        }

        private Dictionary<TKey, TValue> _items => _read?.Invoke() ?? _fixed;

        public TValue this[TKey key]
        {
            get
            {
                if (_items.TryGetValue(key, out var value))
                    return value;
                throw new KeyNotFoundException($"Нет значения с ключом {key} в справочнике");
            }
            set => throw ReadOnly();
        }

        public int Count => _items.Count;
        public IEnumerable<TKey> Keys => _items.Keys;
        public IEnumerable<TValue> Values => _items.Values;
        ICollection<TKey> IDictionary<TKey, TValue>.Keys => _items.Keys;
        ICollection<TValue> IDictionary<TKey, TValue>.Values => _items.Values;
        public bool IsReadOnly => true;

        public bool ContainsKey(TKey key) => _items.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => _items.TryGetValue(key, out value);
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(TKey key, TValue value) => throw ReadOnly();
        public bool Remove(TKey key) => throw ReadOnly();
        public void Add(KeyValuePair<TKey, TValue> item) => throw ReadOnly();
        public void Clear() => throw ReadOnly();
        public bool Remove(KeyValuePair<TKey, TValue> item) => throw ReadOnly();

        private static Exception ReadOnly() => new NotSupportedException("Справочник только для чтения");
    }
}
