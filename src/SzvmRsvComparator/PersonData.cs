using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    /// <summary>
    /// Aggregate for one person, keyed by normalised SNILS, holding covered periods from each
    /// report kind tagged with their source file.
    /// </summary>
    internal class PersonData
    {
        string _snils; // Сохраняем двойное тире в СНИЛС. Иначе правильный СНИЛС может трактоваться как неправильный из-за того, что будет определено как ошибочно перепечатанный СНИЛС, а не правильный СНИЛС другого человека

        internal PersonData(string snils, string surname, string name, string patronymic)
        {
            Snils = snils;
            Surname = surname;
            Name = name;
            Patronymic = patronymic;
            SzvstagPeriod = new DateRangeCollection<string>();
            SzvmPeriod = new DateRangeCollection<string>();
            RsvPeriod = new DateRangeCollection<string>();
            RsvQuarter = new DateRangeCollection<string>();
        }

        internal string Snils
        {
            get { return _snils; }
            // Every assignment is normalised, so comparisons by SNILS always use the converted
            // form.
            set { _snils = MakeGoodSnils(value); }
        }

        internal string Surname { get; set; }
        internal string Name { get; set; }
        internal string Patronymic { get; set; }
        internal string Fio
        {
            get { return Surname + " " + Name + " " + Patronymic; }
        }

        internal DateRangeCollection<string> SzvmPeriod { get; set; }
        internal DateRangeCollection<string> SzvstagPeriod { get; set; }
        internal DateRangeCollection<string> RsvPeriod { get; set; }
        internal DateRangeCollection<string> RsvQuarter { get; set; }

        /// <summary>
        /// For input longer than 12 characters whose twelfth character is a hyphen, that hyphen
        /// becomes a space; every other input is returned unchanged.
        /// </summary>
        internal static string MakeGoodSnils(string snils)
        {
            // Некоторые программы, формирующие реестры и рассчитывающие страховые взносы на ОПС, в кодировке СНИЛС используют двойной дефис вместо одинарного. Например, так:
            // Страховой номер: 012-345-678-12 правильный, его нужно перевести в формат 012-345-678 12
            // Страховой номер: 012-345-678‐12 неправильный, его нужно исключить из контроля для данных этого человека

            return (snils.Length > 12) && (snils[11] == '-') ? snils.Substring(0, 11) + " " + snils.Substring(12) : snils;
        }
    }
}
