/*
 * Splits a full name on spaces, dropping empty pieces. The first piece is the surname, the second
 * the given name, and everything from the third on is the patronymic. Missing pieces give "", and
 * a null name throws on Split.
 */
using System;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    public static class FioHelper
    {
        public static string GetFamilia(string fio)
        {
            var splited = fio.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (splited.Length == 0)
            {
                return "";
            }
            return splited[0];
        }

        public static string GetName(string fio)
        {
            var splited = fio.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (splited.Length <= 1)
            {
                return "";
            }
            return splited[1];
        }

        /// <summary>
        /// With four or more pieces the rest are joined by single spaces: "A B C D" gives "C D",
        /// while "A B" gives "".
        /// </summary>
        public static string GetPatronymic(string fio)
        {
            var splited = fio.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (splited.Length == 3)
            {
                return splited[2];
            }
            if (splited.Length < 3)
            {
                return "";
            }
            var result = "";
            for (int i = 2; i < splited.Length; ++i)
            {
                result += splited[i] + " ";
            }
            return result.TrimEnd();
        }
    }
}
