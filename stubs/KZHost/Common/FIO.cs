// Stand-in for the KZ host's FIO (TelnoVik.KZ.Common): a person's surname, name and patronymic.
using System;
using System.Linq;

namespace TelnoVik.KZ.Common
{
    public class FIO
    {
        public string Surname { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>Everything after the name, e.g. "Ахмед оглы".</summary>
        public string Patronymic { get; set; } = "";

        /// <summary>Splits "Иванов Иван Иванович" at blanks: surname, name, then the rest as the patronymic.</summary>
        public static FIO CreateFromString(string fio)
        {
            var parts = (fio ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return new FIO
            {
                Surname = parts.Length > 0 ? parts[0] : "",
                Name = parts.Length > 1 ? parts[1] : "",
                Patronymic = parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : ""
            };
        }

        public override string ToString()
        {
            return string.Join(" ", new[] { Surname, Name, Patronymic }.Where(p => !string.IsNullOrEmpty(p)));
        }
    }
}
