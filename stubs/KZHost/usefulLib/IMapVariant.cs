// Stand-in for the KZ host's IMapVariant (usefulLib): the script's map of values of any type by key, with its own
// iterator; MapVariant is the plain class behind it. Elements keep the order in which they were added.
using System.Collections.Generic;

namespace usefulLib
{
    public interface IMapVariant
    {
        bool InitIterator();
        bool Next();
        bool IsEnd();
        object GetCurKey();
        object GetCurValue();
        uint Size();
        bool IsExist(object key);
        /// <summary>The value of key; null when there is none.</summary>
        object GetValue(object key);
        /// <summary>Adds key, or gives an existing key the new value.</summary>
        void Add(object key, object value);
        void Remove(object key);
        void Clear();
    }

    public class MapVariant : IMapVariant
    {
        private readonly OrderedMap<object, object> _map = new OrderedMap<object, object>(EqualityComparer<object>.Default);

        public bool InitIterator() => _map.InitIterator();
        public bool Next() => _map.Next();
        public bool IsEnd() => _map.IsEnd();
        public object GetCurKey() => _map.Current.Key;
        public object GetCurValue() => _map.Current.Value;
        public uint Size() => (uint)_map.Count;
        public bool IsExist(object key) => key != null && _map.ContainsKey(key);
        public object GetValue(object key) => key != null && _map.TryGetValue(key, out var value) ? value : null;
        public void Add(object key, object value) => _map.Set(key ?? "", value);
        public void Remove(object key)
        {
            if (key != null)
                _map.Remove(key);
        }
        public void Clear() => _map.Clear();
        public IEnumerable<KeyValuePair<object, object>> Items => _map.Items;
    }
}
