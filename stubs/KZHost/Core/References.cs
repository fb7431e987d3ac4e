// Stand-in for the KZ host's static References (TelnoVik.KZ.Core): references read from the host's table files.
using System.Collections.Generic;
using System.IO;
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.Core
{
    public static class References
    {
        /// <summary>
        /// The reference keyed by one field of a table file under the program folder (e.g. T_GUIDE\COUNTRY.TAB, a
        /// ';'-separated text table with a header line) with the values of another field.
        /// </summary>
        public static IReference<string, T> ConstantReferenceFromTabFile<T>(string tabFile, ReferenceType type, string keyField, string valueField)
        {
            var path = new KzOptions().UpdatePath(tabFile);
            var table = TextTable.Load(path);
            if (table.IndexOf(keyField) < 0 || table.IndexOf(valueField) < 0)
                throw new InvalidDataException($"В таблице {path} нет поля {(table.IndexOf(keyField) < 0 ? keyField : valueField)}");
            var items = new Dictionary<string, T>();
            foreach (var row in table.Rows)
            {
                var key = table.Get(row, keyField).Trim();
                if (items.ContainsKey(key))
                {
                    if (type == ReferenceType.OneToOne)
                        throw new InvalidDataException($"В таблице {path} ключ {key} поля {keyField} повторяется");
                    continue;
                }
                items[key] = ValueConverter.To<T>(table.Get(row, valueField).Trim());
            }
            return new Reference<string, T>(items);
        }
    }
}
