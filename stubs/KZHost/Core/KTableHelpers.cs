// Stand-in for the KZ host's KTableHelpers, IKTableRecordSerializer, IService and KTableCreatorFromContract
// (TelnoVik.KZ.Core): K-table records seen as objects, through a registered serializer or the [KTableField]
// attributes of the object's properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TelnoVik.KZ.Core
{
    /// <summary>Reads an object from a record and writes it to one; the host finds it by [RegisterService].</summary>
    public interface IKTableRecordSerializer<T>
    {
        T Deserialize(IKTableRecord rec);

        void Serialize(T obj, IKTableRecord rec);
    }

    /// <summary>Marks a class the host registers as a service.</summary>
    public interface IService
    {
    }

    public static class KTableHelpers
    {
        /// <summary>
        /// The records as a list of T, read and written by the class marked [RegisterService] that implements
        /// IKTableRecordSerializer&lt;T&gt; (in KZHost or the loaded add-in assemblies). The list is live: Add appends a
        /// record, the setter rewrites one, Clear empties the table.
        /// </summary>
        public static IList<T> AsList<T>(KTable table)
        {
            var serializerType = TypeFinder.Implementations(typeof(IKTableRecordSerializer<T>))
                                           .FirstOrDefault(t => t.GetCustomAttribute<RegisterServiceAttribute>() != null)
                                 ?? throw new InvalidOperationException($"Не найден сериализатор записей таблицы для {typeof(T).FullName}");
            var serializer = (IKTableRecordSerializer<T>)Activator.CreateInstance(serializerType);
            return new KTableList<T>(table, serializer.Deserialize, serializer.Serialize);
        }

        /// <summary>The records as a list of T, by the [KTableField] attributes of T's properties (live, as AsList).</summary>
        public static IList<T> AsListByContract<T>(this IKTable table) where T : new()
        {
            var ktable = table as KTable ?? throw new ArgumentException("Ожидается KTable", nameof(table));
            var contract = Contract.Of(typeof(T));
            return new KTableList<T>(ktable, rec => (T)contract.Read(rec, new T()), (obj, rec) => contract.Write(obj, rec));
        }

        /// <summary>The [KTableField] properties of a type.</summary>
        internal class Contract
        {
            private readonly List<KeyValuePair<PropertyInfo, KTableFieldAttribute>> _fields;

            private Contract(Type type)
            {
                _fields = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                              .Select(p => new KeyValuePair<PropertyInfo, KTableFieldAttribute>(p, p.GetCustomAttribute<KTableFieldAttribute>()))
                              .Where(p => p.Value != null)
                              .ToList();
            }

            public static Contract Of(Type type) => new Contract(type);

            public IEnumerable<string> FieldNames => _fields.Select(f => f.Value.FieldName);

            public object Read(IKTableRecord rec, object obj)
            {
                foreach (var field in _fields.Where(f => f.Key.CanWrite))
                    field.Key.SetValue(obj, ValueConverter.To(field.Key.PropertyType, rec[field.Value.FieldName]));
                return obj;
            }

            /// <summary>
            /// Writes every field; a field marked MustSerializeByChange only when its text differs from the record's.
            /// </summary>
            public void Write(object obj, IKTableRecord rec)
            {
                foreach (var field in _fields.Where(f => f.Key.CanRead))
                {
                    var text = ValueConverter.ToText(field.Key.GetValue(obj), field.Value.Format);
                    if (field.Value.SerializationParams == TableFieldSerializationParams.MustSerializeByChange && rec[field.Value.FieldName] == text)
                        continue;
                    rec[field.Value.FieldName] = text;
                }
            }
        }
    }

    /// <summary>Creates an in-memory table with the [KTableField] fields of T.</summary>
    public class KTableCreatorFromContract<T>
    {
        private readonly IKTableManager _tableManager;

        public KTableCreatorFromContract(IKTableManager tableManager)
        {
            _tableManager = tableManager;
        }

        public IKTable CreateTable(KTableFlags flags)
        {
            return _tableManager.CreateTable(KTableHelpers.Contract.Of(typeof(T)).FieldNames.Distinct().ToList(), flags);
        }
    }

    /// <summary>A live list over the records of a K-table.</summary>
    internal class KTableList<T> : IList<T>
    {
        private readonly KTable _table;
        private readonly Func<IKTableRecord, T> _read;
        private readonly Action<T, IKTableRecord> _write;

        public KTableList(KTable table, Func<IKTableRecord, T> read, Action<T, IKTableRecord> write)
        {
            _table = table;
            _read = read;
            _write = write;
        }

        public T this[int index]
        {
            get => _read(_table[index]);
            set => _write(value, _table[index]);
        }

        public int Count => _table.Count;
        public bool IsReadOnly => false;

        public void Add(T item) => _write(item, _table.AddRecord());
        public void Clear() => _table.Clear();
        public void RemoveAt(int index) => _table.RemoveAt(index);

        public bool Remove(T item)
        {
            var index = IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public int IndexOf(T item)
        {
            for (var i = 0; i < Count; i++)
                if (EqualityComparer<T>.Default.Equals(this[i], item))
                    return i;
            return -1;
        }

        public bool Contains(T item) => IndexOf(item) >= 0;

        public void Insert(int index, T item) => throw new NotSupportedException("Запись можно только добавить в конец таблицы");

        public void CopyTo(T[] array, int arrayIndex)
        {
            foreach (var item in this)
                array[arrayIndex++] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
