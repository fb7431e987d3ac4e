/*
 * Builds a payroll-transfer model from organization data and a list of people, then writes it as
 * indented XML in windows-1251. The constructor fixes the formation date, contract number,
 * organization name and document id, and keeps only people whose Summ is above 0.001. Optional
 * fields are set through properties before GenerateFile is called. GenerateFuf numbers employees
 * from 1, formats dates with DateFormat and amounts through Fuf1CHelper, and computes the control
 * count and total from the same filtered people. TransferSummPerson is the input row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm
{
    internal class TransferSummFufGenerator
    {
        /// <summary>
        /// Дата формирования
        /// </summary>
        private readonly DateTime _датаФормирования;

        /// <summary>
        /// Номер договора
        /// </summary>
        private readonly string _номерДоговора;

        /// <summary>
        /// Наименование организации
        /// </summary>
        private readonly string _наименованиеОрганизации;

        /// <summary>
        /// Идентификатор первичного документа
        /// </summary>
        private readonly string _идПервичногоДокумента;

        /// <summary>
        /// Данные о сотрудниках.
        /// </summary>
        private readonly IEnumerable<TransferSummPerson> _persons;


        /// <summary>
        /// Код вида дохода
        /// </summary>
        public string КодВидаДохода { get; set; }

        /// <summary>
        /// Вид зачисления
        /// </summary>
        public string ВидЗачисления { get; set; }

        /// <summary>
        /// Дата договора
        /// </summary>
        public DateTime? ДатаДоговора { get; set; }

        /// <summary>
        /// ИНН организации.
        /// </summary>
        public string Инн { get; set; }

        /// <summary>
        /// Расчетный счет организации
        /// </summary>
        public string РасчетныйСчетОрганизации { get; set; }

        /// <summary>
        /// Бик организации.
        /// </summary>
        public string Бик { get; set; }

        /// <summary>
        /// Номер реестра
        /// </summary>
        public string НомерРеестра { get; set; }

        /// <summary>
        /// Дата реестра
        /// </summary>
        public DateTime? ДатаРеестра { get; set; }

        /// <summary>
        /// Формат для дат.
        /// </summary>
        public string DateFormat { get; set; } = "yyyy-MM-dd";

        public TransferSummFufGenerator(
            DateTime датаФормирования,
            string номерДоговора,
            string наименованиеОрганизации,
            string идПервичногоДокумента, 
            IEnumerable<TransferSummPerson> persons)
        {
            _датаФормирования = датаФормирования;
            _номерДоговора = номерДоговора;
            _наименованиеОрганизации = наименованиеОрганизации;
            _идПервичногоДокумента = идПервичногоДокумента;
            // Where is deferred, so the source is filtered again on each use in GenerateFuf. For
            // example, sums 0, 0.0005 and 100 leave one person, and negative sums are dropped too.
            _persons = persons.Where(p => p.Summ > 0.001);
        }

        /// <summary>
        /// Создает файл с моделью FUF-файла в 1С.
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        public void GenerateFile(string path)
        {
            // FileMode.Create overwrites any existing file at the path.
            using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (var xmlWriter = XmlWriter.Create(fileStream, new XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding("windows-1251") }))
            {
                var xmlSerializer = new XmlSerializer(typeof(TransferSummFuf));
                xmlSerializer.Serialize(xmlWriter, GenerateFuf());
            }
        }

        private TransferSummFuf GenerateFuf()
        {
            // The counter is local and captured by the Select lambda, which ToArray runs once, so
            // every call numbers employees 1..N. A blank patronymic, an unset contract or register
            // date, and a penalty of 0.001 or less become null and are omitted from the XML.
            var personNpp = 1;
            return new TransferSummFuf
            {
                ДатаФормирования = _датаФормирования.ToString(DateFormat),
                НомерДоговора = _номерДоговора,
                ДатаДоговора = ДатаДоговора.DateTimeAsString(DateFormat),
                НаименованиеОрганизации = _наименованиеОрганизации,
                ИНН = Инн,
                РасчетныйСчетОрганизации = РасчетныйСчетОрганизации,
                БИК = Бик,
                ИдПервичногоДокумента = _идПервичногоДокумента,
                НомерРеестра = НомерРеестра,
                ДатаРеестра = ДатаРеестра.DateTimeAsString(DateFormat),
                ЗачислениеЗарплаты = new ТипЗачислениеЗарплаты
                {
                    Сотрудник = _persons.Select(p => 
                    new ТипСотрудник
                    {
                        Нпп = personNpp++,
                        Фамилия = p.Surname,
                        Имя = p.Name,
                        Отчество = String.IsNullOrWhiteSpace(p.Patronymic) ? null : p.Patronymic,
                        ЛицевойСчет = p.CardNumber,
                        Сумма = p.Summ.DoubleAsString(),
                        ОбщаяСуммаУдержаний = p.PenaltySum > 0.001 ? p.PenaltySum.DoubleAsString() : null
                    }).ToArray()
                },
                ВидЗачисления = ВидЗачисления,
                КодВидаДохода = КодВидаДохода,
                КонтрольныеСуммы = new ТипКонтрольныеСуммыЗачислениеЗарплаты
                {
                    КоличествоЗаписей = _persons.Count(), 
                    СуммаИтого = _persons.Sum(p => p.Summ).DoubleAsString()
                } 
            };
        }
    }

    /// <summary>
    /// Formatting extensions shared by the payroll XML fields.
    /// </summary>
    public static class Fuf1CHelper
    {
        public static string DateTimeAsString(this DateTime? date, string format)
        {
            // Returns null when the date is missing or fails DateTimeHelpers.IsValid, so the
            // attribute is omitted.
            return date.HasValue && DateTimeHelpers.IsValid(date.Value) ? date.Value.ToString(format) : null;
        }

        public static string DoubleAsString(this double summ)
        {
            return StringHelpers.ToStringF2(summ);
        }
    }

    /// <summary>
    /// Input row for one payee; only Summ decides whether the row is included.
    /// </summary>
    internal class TransferSummPerson
    {
        public string Surname { get; set; }

        public string Name { get; set; }

        public string Patronymic { get; set; }

        public string CardNumber { get; set; }

        public double Summ { get; set; }
        public double PenaltySum { get; set; }
    }
}
