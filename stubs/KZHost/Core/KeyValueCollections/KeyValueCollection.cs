// Stand-in for the KZ host's KeyValue, KeyValueCollection and KeyValueCollectionsHelper
// (TelnoVik.KZ.Core.KeyValueCollections): the key/value collections of a print table as plain objects (for editing in
// a grid) and back.
using System.Collections.Generic;
using System.Linq;
using usefulLib;

namespace TelnoVik.KZ.Core.KeyValueCollections
{
    public class KeyValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class KeyValueCollection
    {
        public string KeyOfCollection { get; set; }
        public List<KeyValue> Collection { get; set; }
    }

    public static class KeyValueCollectionsHelper
    {
        public static List<KeyValueCollection> KeyValueCollectionsToList(IKeyValueCollections collections)
        {
            return collections.GetCollectionNames()
                .Select(name => new KeyValueCollection
                {
                    KeyOfCollection = name,
                    Collection = collections.GetKeys(name).Select(key => new KeyValue { Key = key, Value = collections.GetValue2(name, key) }).ToList()
                })
                .ToList();
        }

        /// <summary>Replaces the collections with the list; entries without a collection name or key are dropped.</summary>
        public static void SaveToKeyValueCollection(List<KeyValueCollection> list, IKeyValueCollections collections)
        {
            collections.Clear();
            foreach (var collection in list.Where(c => !string.IsNullOrEmpty(c.KeyOfCollection)))
            foreach (var item in (collection.Collection ?? new List<KeyValue>()).Where(i => !string.IsNullOrEmpty(i.Key)))
                collections.SetValue2(collection.KeyOfCollection, item.Key, item.Value ?? "");
        }
    }
}
