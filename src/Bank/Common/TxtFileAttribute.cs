/*
 * Marks a property as a field of a delimited text line, giving its 1-based position and optional
 * length limits that TxtFileAttributeHelper applies when building the line.
 */
using System;

namespace TelnoVik.KZ.COM.Bank.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TxtFileAttribute : Attribute
    {
        /// <summary>Порядковый номер поля в файле (количество разделителей = FilePosition - 1)</summary>
        public int FilePosition { get; }
        /// <summary>
        /// The default of -1, like any value of zero or less, means no limit, because the helper
        /// only applies a limit above zero.
        /// </summary>
        public int MaxLen { get; }
        public int MinLen { get; }

        public TxtFileAttribute(int filePosition, int maxLen = -1, int minLen = -1)
        {
            // Positions start at 1, so 0 or a negative value is rejected when the attribute is
            // constructed on reflection lookup.
            if (filePosition < 1) throw new ArgumentException("Значение параметра должно быть больше нуля", nameof(filePosition));

            MaxLen = maxLen;
            MinLen = minLen;
            FilePosition = filePosition;
        }
    }
}
