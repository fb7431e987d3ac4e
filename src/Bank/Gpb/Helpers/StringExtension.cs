using System;

namespace TelnoVik.KZ.COM.Bank.Gpb.Helpers
{
    static class StringExtension
    {
        /// <summary>
        /// Преобразует строку в формат, который принимает ТБ
        /// </summary>
        /// <param name="value">Строка для конвертации</param>
        /// <returns>Конвертированная строка</returns>
        public static string StringToGpbFormat(this string value)
        {
            // Throws on null. The result is upper case, and Ё becomes Е because the comparison
            // runs on the upper-cased text.
            return value.ToUpperInvariant().Replace('Ё', 'Е');
        }

        /// <summary>
        /// Преобразует дату в формат, который принимает ТБ
        /// </summary>
        /// <param name="value">Строковое представление даты</param>
        /// <returns>Строковое представление даты в формате ТБ</returns>
        public static string DateToGpbFormat(this string value)
        {
            // For example, "01.02.2020" becomes "01/02/2020".
            return value.Replace('.', '/');
        }
    }
}
