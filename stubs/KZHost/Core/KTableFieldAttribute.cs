// Stand-in for the KZ host's KTableFieldAttribute (TelnoVik.KZ.Core): binds a property to a column of a K-table.
using System;

namespace TelnoVik.KZ.Core
{
    [AttributeUsage(AttributeTargets.Property)]
    public class KTableFieldAttribute : Attribute
    {
        public KTableFieldAttribute(string fieldName, string format = null)
        {
            FieldName = fieldName;
            Format = format;
        }

        public string FieldName { get; }
        public string Format { get; }
        public TableFieldSerializationParams SerializationParams { get; set; }
    }
}
