// Stand-in for the KZ host's IKeyValueCollections (usefulLib): the named collections of key/value texts that a print
// table keeps beside its records (settings of the dialogs, names of extra files, ...). KeyValueCollections is the
// plain class behind it; a PrnTable stores it in its sidecar file "<table file>.kv.xml" (see stubs/README.lib.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace usefulLib
{
    public interface IKeyValueCollections
    {
        /// <summary>The value at "collection/key"; "" when there is none.</summary>
        string GetValue(string path);
        void SetValue(string path, string value);
        bool IsKeyExist(string path);
        /// <summary>The value of key in collection; "" when there is none.</summary>
        string GetValue2(string collection, string key);
        void SetValue2(string collection, string key, string value);
        bool IsKeyExist2(string collection, string key);
        void DeleteKey2(string collection, string key);
        string[] GetCollectionNames();
        string[] GetKeys(string collection);
        void DeleteCollection(string collection);
        void Clear();
    }

    public class KeyValueCollections : IKeyValueCollections
    {
        private readonly OrderedMap<string, OrderedMap<string, string>> _collections =
            new OrderedMap<string, OrderedMap<string, string>>(StringComparer.OrdinalIgnoreCase);

        public string GetValue(string path)
        {
            SplitPath(path, out var collection, out var key);
            return GetValue2(collection, key);
        }

        public void SetValue(string path, string value)
        {
            SplitPath(path, out var collection, out var key);
            SetValue2(collection, key, value);
        }

        public bool IsKeyExist(string path)
        {
            SplitPath(path, out var collection, out var key);
            return IsKeyExist2(collection, key);
        }

        public string GetValue2(string collection, string key)
        {
            return _collections.TryGetValue(collection ?? "", out var items) && items.TryGetValue(key ?? "", out var value) ? value : "";
        }

        public void SetValue2(string collection, string key, string value)
        {
            if (!_collections.TryGetValue(collection ?? "", out var items))
                _collections.Set(collection ?? "", items = new OrderedMap<string, string>(StringComparer.OrdinalIgnoreCase));
            items.Set(key ?? "", value ?? "");
        }

        public bool IsKeyExist2(string collection, string key)
        {
            return _collections.TryGetValue(collection ?? "", out var items) && items.ContainsKey(key ?? "");
        }

        public void DeleteKey2(string collection, string key)
        {
            if (_collections.TryGetValue(collection ?? "", out var items))
                items.Remove(key ?? "");
        }

        public string[] GetCollectionNames() => _collections.Items.Select(c => c.Key).ToArray();

        public string[] GetKeys(string collection)
        {
            return _collections.TryGetValue(collection ?? "", out var items) ? items.Items.Select(i => i.Key).ToArray() : new string[0];
        }

        public void DeleteCollection(string collection) => _collections.Remove(collection ?? "");

        public void Clear() => _collections.Clear();

        /// <summary>Reads the collections from an XML file (see stubs/README.lib.md); none when the file is missing.</summary>
        public static KeyValueCollections Load(string fileName)
        {
            var result = new KeyValueCollections();
            if (!File.Exists(fileName))
                return result;
            foreach (var collection in XDocument.Load(fileName, LoadOptions.PreserveWhitespace).Root?.Elements("collection") ?? Enumerable.Empty<XElement>())
            {
                var name = (string)collection.Attribute("name") ?? "";
                if (!result._collections.ContainsKey(name))
                    result._collections.Set(name, new OrderedMap<string, string>(StringComparer.OrdinalIgnoreCase));
                foreach (var item in collection.Elements("item"))
                    result.SetValue2(name, (string)item.Attribute("key") ?? "", item.Value);
            }
            return result;
        }

        public void Save(string fileName)
        {
            var root = new XElement("collections",
                _collections.Items.Select(c => new XElement("collection", new XAttribute("name", c.Key),
                    c.Value.Items.Select(i => new XElement("item", new XAttribute("key", i.Key), i.Value)))));
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(fileName);
        }

        /// <summary>"collection/key": the collection is the part before the first '/'.</summary>
        private static void SplitPath(string path, out string collection, out string key)
        {
            path = path ?? "";
            var slash = path.IndexOf('/');
            collection = slash < 0 ? "" : path.Substring(0, slash);
            key = slash < 0 ? path : path.Substring(slash + 1);
        }
    }
}
