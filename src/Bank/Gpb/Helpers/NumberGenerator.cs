using System;
using TelnoVik.KZ.COM.Bank.Gpb.OpenCard;

namespace TelnoVik.KZ.COM.Bank.Gpb.Helpers
{
    /// <summary>
    /// Генератор номеров реестра
    /// </summary>
    public class NumberGenerator
    {
        /// <summary>
        /// Максимальное значение номера реестра 
        /// </summary>
        public static int MaxValue = 35;

        /// <summary>
        /// Получить следующий номер реестра. Если следующий номер отличается больше максимального,
        /// то идет отсчет от 1
        /// </summary>
        /// <param name="value">Текущий номер реестра</param>
        /// <returns>Следующий номер реестра</returns>
        public static int GetNext(int value)
        {
            // Wraps around after the maximum, e.g. 35 gives 1 and 7 gives 8.
            var nextValue = value + 1;
            return nextValue <= MaxValue ? nextValue : 1;
        }

        /// <summary>
        /// Для номера сериса
        /// </summary>
        /// <param name="value">Текущий номер реестра</param>
        /// <returns>Символьное представление для номера реестра</returns>
        public static string GetSim(int value)
        {
            if (value < 1)
                throw new ArgumentException(@"Значение должно быть больше нуля", "value");

            if (value > MaxValue)
                throw new ArgumentException(string.Format("Значение должно быть не больше {0}", MaxValue ), "value");

            // 1–9 map to digits and 10–35 map to letters A–Z, e.g. 10 gives "A" and 35 gives "Z",
            // so the number fits in one character of the file name.
            return value < 10 ? value.ToString() : ((char)('A' + (value - 10))).ToString();
        }
    }
}
