using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
    /// <summary>
    /// Образец данных для файла ImportCard
    /// </summary>
    public class ImportPersonData : IHaveImportPersonData, IPersonData
    {
        /// <summary>Табельный номер</summary>
        public int Tn { get; set; }

        /// <summary>Номер карты</summary>
        public string CardNumber { get; set; }

        /// <summary>Ф.И.О.</summary>
        public string Fio { get; set; }

        /// <summary>Дата вывода с карты</summary>
        public string Date { get; set; }

        /// <summary>Паспорт: серия и номер</summary>
        public string PasportSeriesAndNumber { get; set; }

        /// <summary>Дата рождения</summary>
        public string BirthDate { get; set; }
    }
}
