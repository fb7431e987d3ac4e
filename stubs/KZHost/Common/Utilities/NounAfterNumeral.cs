// Stand-in for the KZ host's NounAfterNumeral (TelnoVik.KZ.Common.Utilities): the Russian noun form after a number.
using System;

namespace TelnoVik.KZ.Common.Utilities
{
    public static class NounAfterNumeral
    {
        /// <summary>
        /// one for 1, 21, 31, ...; two for 2-4, 22-24, ...; five for 0, 5-20, 25-30, ... (11-14 take five):
        /// Noun(3, "сотрудник", "сотрудника", "сотрудников") gives "сотрудника".
        /// </summary>
        public static string Noun(long number, string one, string two, string five)
        {
            var n = Math.Abs(number) % 100;
            if (n >= 11 && n <= 14)
                return five;
            switch (n % 10)
            {
                case 1:
                    return one;
                case 2:
                case 3:
                case 4:
                    return two;
                default:
                    return five;
            }
        }
    }
}
