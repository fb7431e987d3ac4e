// Stand-in for the KZ host's XML serialization helpers (TelnoVik.KZ.Common.XmlSerialization): GenericSerializer and
// GenericSerializer<T> (System.Xml.Serialization underneath), SerializeEncoding, AppendXmlDeclaration and
// IRequreAfterDeserializeProcessing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TelnoVik.KZ.Common.XmlSerialization
{
    public enum SerializeEncoding
    {
        /// <summary>UTF-8.</summary>
        Default,
        Utf8,
        Windows1251,
        /// <summary>The same as Windows1251.</summary>
        Encoding1251
    }

    public enum AppendXmlDeclaration
    {
        No,
        /// <summary>Files start with the declaration; texts (Serialize) do not.</summary>
        Yes,
        /// <summary>Files and texts start with the declaration.</summary>
        Always
    }

    /// <summary>An object that finishes itself after it has been read from XML (ProcessAfterDeserialize is called then).</summary>
    public interface IRequreAfterDeserializeProcessing
    {
        void ProcessAfterDeserialize();
    }

    /// <summary>Reads and writes objects of one type as XML with a chosen root element, encoding and declaration.</summary>
    public interface IGenericSerializer<T>
    {
        void WriteFile(T obj, string fileName);
        T ReadFile(string fileName);
        string Serialize(T obj);
        T Deserialize(string xml);
    }

    public static class GenericSerializer
    {
        /// <summary>
        /// A serializer whose root element is rootElementName in rootNamespace (null: as the type declares), writing in
        /// encoding; namespaces gives the prefixes (null: the root namespace as the default one, no others).
        /// </summary>
        public static IGenericSerializer<T> CreateSerializer<T>(string rootElementName, string rootNamespace, SerializeEncoding encoding,
            AppendXmlDeclaration declaration, XmlSerializerNamespaces namespaces = null)
        {
            return new XmlObjectSerializer<T>(rootElementName, rootNamespace, encoding, declaration, namespaces);
        }

        internal static Encoding ToEncoding(SerializeEncoding encoding)
        {
            switch (encoding)
            {
                case SerializeEncoding.Windows1251:
                case SerializeEncoding.Encoding1251:
                    return Encoding.GetEncoding(1251);
                default:
                    return new UTF8Encoding(false);
            }
        }

        private static readonly Dictionary<string, XmlSerializer> Serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>One serializer per type and root (the XML serializer makes an assembly for each new one).</summary>
        internal static XmlSerializer GetXmlSerializer(Type type, string rootElementName, string rootNamespace)
        {
            var key = type.AssemblyQualifiedName + "|" + rootElementName + "|" + rootNamespace;
            lock (Serializers)
            {
                if (!Serializers.TryGetValue(key, out var serializer))
                {
                    if (rootElementName == null && rootNamespace == null)
                    {
                        serializer = new XmlSerializer(type);
                    }
                    else
                    {
                        var declared = (XmlRootAttribute)Attribute.GetCustomAttribute(type, typeof(XmlRootAttribute));
                        var root = new XmlRootAttribute(rootElementName ?? (string.IsNullOrEmpty(declared?.ElementName) ? type.Name : declared.ElementName))
                        {
                            Namespace = rootNamespace ?? declared?.Namespace
                        };
                        serializer = new XmlSerializer(type, root);
                    }
                    Serializers[key] = serializer;
                }
                return serializer;
            }
        }

        internal static T AfterDeserialize<T>(T obj)
        {
            (obj as IRequreAfterDeserializeProcessing)?.ProcessAfterDeserialize();
            return obj;
        }
    }

    /// <summary>Plain XML of T: the type's own root, UTF-8, no xsi/xsd namespace declarations.</summary>
    public static class GenericSerializer<T>
    {
        private static readonly IGenericSerializer<T> Plain =
            new XmlObjectSerializer<T>(null, null, SerializeEncoding.Utf8, AppendXmlDeclaration.Yes, null);

        public static string Serialize(T obj) => Plain.Serialize(obj);

        public static T Deserialize(string xml) => Plain.Deserialize(xml);

        public static T ReadFile(string fileName) => Plain.ReadFile(fileName);

        public static void WriteFile(T obj, string fileName) => Plain.WriteFile(obj, fileName);
    }

    internal class XmlObjectSerializer<T> : IGenericSerializer<T>
    {
        private readonly string _rootElementName;
        private readonly string _rootNamespace;
        private readonly SerializeEncoding _encoding;
        private readonly AppendXmlDeclaration _declaration;
        private readonly XmlSerializerNamespaces _namespaces;

        public XmlObjectSerializer(string rootElementName, string rootNamespace, SerializeEncoding encoding, AppendXmlDeclaration declaration,
            XmlSerializerNamespaces namespaces)
        {
            _rootElementName = rootElementName;
            _rootNamespace = rootNamespace;
            _encoding = encoding;
            _declaration = declaration;
            _namespaces = namespaces;
        }

        private XmlSerializer Serializer => GenericSerializer.GetXmlSerializer(typeof(T), _rootElementName, _rootNamespace);

        private XmlSerializerNamespaces Namespaces
        {
            get
            {
                if (_namespaces != null)
                    return _namespaces;
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", _rootNamespace ?? "");
                return namespaces;
            }
        }

        public void WriteFile(T obj, string fileName)
        {
            var settings = new XmlWriterSettings
            {
                Encoding = GenericSerializer.ToEncoding(_encoding),
                Indent = true,
                OmitXmlDeclaration = _declaration == AppendXmlDeclaration.No
            };
            using (var stream = File.Create(fileName))
            using (var writer = XmlWriter.Create(stream, settings))
                Serializer.Serialize(writer, obj, Namespaces);
        }

        public T ReadFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                // Without a declaration the file's encoding is the configured one; with one, the declaration decides.
                if (_declaration == AppendXmlDeclaration.No)
                {
                    using (var reader = new StreamReader(stream, GenericSerializer.ToEncoding(_encoding), true))
                        return GenericSerializer.AfterDeserialize((T)Serializer.Deserialize(reader));
                }
                using (var reader = XmlReader.Create(stream))
                    return GenericSerializer.AfterDeserialize((T)Serializer.Deserialize(reader));
            }
        }

        public string Serialize(T obj)
        {
            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = _declaration != AppendXmlDeclaration.Always
            };
            using (var text = new StringWriter())
            {
                using (var writer = XmlWriter.Create(text, settings))
                    Serializer.Serialize(writer, obj, Namespaces);
                return text.ToString();
            }
        }

        public T Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
                return GenericSerializer.AfterDeserialize((T)Serializer.Deserialize(reader));
        }
    }
}
