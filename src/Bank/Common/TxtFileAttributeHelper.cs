/*
 * Turns an object into one delimited text line using the TxtFileAttribute marks on the properties
 * of T. The constructor scans T once and caches each marked property's position and length limits
 * by property name. MakeString then reads those properties from the given object in ascending
 * position, fits each value to its limits, and joins the values with Delimiter. Positions left
 * unused become empty fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Common
{
    /// <summary>
    /// Для работы требуются свойства с атрибутами TxtFileAttribute.
    /// По возрастанию номеру позиции записываем значение соответствующего свойства в StringBuilder
    /// </summary>
    public class TxtFileAttributeHelper<T> where T : IPersonData
    {
        /// <summary>
        /// Keyed by the attribute instance under reference equality. Attribute.Equals compares
        /// field values, so two properties with identical marks would otherwise collide.
        /// </summary>
        private Dictionary<TxtFileAttribute, PropertyInfo> _props;
        private Dictionary<string, int> _filePosition;
        private Dictionary<string, int> _maxLen;
        private Dictionary<string, int> _minLen;

        /// <summary>
        /// Разделитель полей
        /// </summary>
        public char Delimiter { get; set; }

        /// <summary>
        /// Удалить символ разделителя в конце строки
        /// </summary>
        public bool RemoveLastDelimiter { get; set; }

        public TxtFileAttributeHelper()
        {
            Init();
        }

        public string MakeString(IPersonData obj)
        {
            var sb = new StringBuilder();
            int delimiterCounter = 0;

            // The counter keeps the current field number so that gaps can be filled. For example,
            // with positions 1 and 3 and ';', the first pass writes "a;" and the second adds one
            // ';' for the missing field 2 and then "c;", giving "a;;c;".
            foreach (var pair in _filePosition.OrderBy(p => p.Value))
            {
                delimiterCounter++;

                int delimitersCount = pair.Value;
                for (; delimiterCounter < delimitersCount; delimiterCounter++) sb.Append($"{Delimiter}");

                // The property is read through typeof(T), so obj has to be an instance of T or of
                // a type derived from it.
                var value = typeof(T).GetProperty(pair.Key).GetValue(obj, null);
                var valueType = typeof(T).GetProperty(pair.Key).PropertyType.Name;
                string v = value?.ToString() ?? "";

                // Only int and long are matched, by type name, and a zero in either becomes an
                // empty field rather than "0".
                if (valueType == typeof(int).Name || valueType == typeof(long).Name)
                {
                    if (Convert.ToInt64(value) == 0) v = "";
                }
                               
                int min = -1, max = -1;
                // Both dictionaries were filled for every key in _filePosition, so the lookups
                // always find a value.
                _minLen.TryGetValue(pair.Key, out min);
                _maxLen.TryGetValue(pair.Key, out max);

                SetLen(ref v, min, max);
                sb.Append($"{v}{Delimiter}");
            }

            // Each field was written with a trailing delimiter, so this removes only the single
            // delimiter after the last field.
            if (RemoveLastDelimiter)
                sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        private void SetLen(ref string value, int min, int max)
        {
            // Longer values are cut to max and shorter ones padded with spaces on the right to
            // min. With max 5, "Ivanov" becomes "Ivano"; with min 3, "12" becomes "12 ".
            if (max > 0 && value.Length > max)
                value = value.Substring(0, max);

            if (min > 0 && value.Length < min)
                value = value.PadRight(min);
        }

        private void Init()
        {
            _props = new Dictionary<TxtFileAttribute, PropertyInfo>(new AttributeReferenceComparer());
            foreach (var prop in typeof(T).GetProperties())
            {
                TxtFileAttribute[] attrs = (TxtFileAttribute[])prop.GetCustomAttributes(typeof(TxtFileAttribute), false);
                // Only the first TxtFileAttribute of each property counts, and inherited
                // attributes are ignored because inherit is false.
                if (attrs.Length != 0) _props.Add(attrs[0], prop);
            }

            _filePosition = new Dictionary<string, int>();
            _maxLen = new Dictionary<string, int>();
            _minLen = new Dictionary<string, int>();

            foreach (var pair in _props)
            {
                // If two properties share a name, as when a derived type hides a member, the first
                // one met keeps its position and limits.
                if (_filePosition.ContainsKey(pair.Value.Name)) continue;

                _filePosition.Add(pair.Value.Name, pair.Key.FilePosition);
                _maxLen.Add(pair.Value.Name, pair.Key.MaxLen);
                _minLen.Add(pair.Value.Name, pair.Key.MinLen);
            }
        }

        private sealed class AttributeReferenceComparer : IEqualityComparer<TxtFileAttribute>
        {
            public bool Equals(TxtFileAttribute x, TxtFileAttribute y) => ReferenceEquals(x, y);

            public int GetHashCode(TxtFileAttribute obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
