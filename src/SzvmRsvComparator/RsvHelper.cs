/*
 * Extension helpers that recognise RSV declarations among XML files and read header attributes
 * from their first "Документ" element, plus FillData, which gathers report items from a whole
 * directory. Each helper parses the file again with XDocument.Load, so nothing is cached between
 * calls. FillData keeps the files whose quarter overlaps the compare range and orders them by
 * KeyForOrderRsv, so originals load before their corrections. It reads each file through
 * RsvDataGetter, then adds items or adds and removes them depending on whether the file is an
 * original or a correction.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    static class RsvHelper
    {

        #region Обработка деклараций РСВ

        #region —writable public
        /// <summary> Проверить является ли файл декларацией РСВ </summary>
        /// <param name="fi">Имя файла</param>
        /// <returns></returns>
        internal static bool IsFileRsv(this FileInfo fi)
        {
            // The whole file is parsed, so a malformed XML file makes XDocument.Load throw instead
            // of returning false; FillData calls this for every .xml file it finds.
            var xdoc = XDocument.Load(fi.FullName);
            var xRpRoot = xdoc.Descendants("Документ").FirstOrDefault();

            // A file counts as RSV only when its first "Документ" element exists and its КНД
            // attribute equals this exact string; a missing element or attribute gives false.
            var xAttribute = xRpRoot?.Attribute("КНД");
            return xAttribute != null && xAttribute.Value == "1151111";
        }

        /// <summary> Получить данные из декларации РСВ </summary>
        /// <param name="fi">Имя файла</param>
        /// <param name="period">Период</param>
        /// <returns></returns>
        internal static List<ReportItem> GetRsvData(this FileInfo fi, DateRange period)
        {
            // A non-RSV file gives null here instead of an exception, so callers must check;
            // FillData only passes files it has already filtered with IsFileRsv.
            return fi.IsFileRsv() ? new RsvDataGetter(fi.FullName, period).GetData() : null;
        }

        /// <summary> Получить данные из декларации РСВ </summary>
        /// <param name="fi">Имя файла</param>
        /// <param name="personData"></param>
        /// <param name="period"></param>
        internal static void GetRsv(this FileInfo fi, List<PersonData> personData, DateRange period)
        {
            // Unlike GetRsvData, this throws for a non-RSV file before any entry in personData is
            // touched; otherwise RsvDataGetter merges the declaration into the caller's list.
            CheckIsFileRsv(fi);

            new RsvDataGetter(fi.FullName, period).GetDataInCollection(personData);
        }

        /// <summary> Получить время создания декларации РСВ </summary>
        /// <param name="fi">Имя файла</param>
        /// <returns></returns>
        internal static DateTime FileCreation(this FileInfo fi)
        {
            CheckIsFileRsv(fi);

            var xdoc = XDocument.Load(fi.FullName);
            var xRpRoot = xdoc.Descendants("Документ").FirstOrDefault();

            var xAttribute = xRpRoot?.Attribute("ДатаДок");
            // A missing ДатаДок attribute and a value DateTime.Parse rejects (it uses the current
            // culture) both end in the same exception naming the file; the parse error itself is
            // swallowed.
            if (xAttribute != null)
            {
                try
                {
                    return DateTime.Parse(xAttribute.Value);
                }
                catch (Exception)
                {
                }
            }
            throw new Exception("Для файла " + fi.FullName + " не удалось определить время создания");
        }

        /// <summary> Получить период отчета </summary>
        /// <param name="fi">Имя файла</param>
        /// <returns></returns>
        internal static DateRange ReportPeriod(this FileInfo fi)
        {
            // The key has the form year_quarter_number, so tmp[0] is the year and tmp[1] the
            // quarter already mapped by DefineKvartalNumber.
            var tmp = KeyForOrderRsv(fi).Split('_');
            var year = tmp[0].ToInt();
            var period = tmp[1].ToInt();
            // First month of the quarter: quarter 3 gives 1 + 2 * 3 = 7, so the range runs from
            // the first day of month 7 to the last day of month 9; quarters 1, 2 and 4 start at
            // months 1, 4 and 10.
            var qm = 1 + (period - 1) * 3;

            return new DateRange(new DateTime(year, qm, 1), new DateTime(year, qm + 2, 1).ToLastDayInMonth());
        }
        #endregion

        #region Nonwritable internal 
        /// <summary> Проверить, является ли файл декларацией РСВ и если она не такова - сгенерировать ошибку </summary>
        /// <param name="fi">Имя файла</param>
        private static void CheckIsFileRsv(FileInfo fi)
        {
            if (!fi.IsFileRsv())
                throw new Exception("Файл " + fi.FullName + " не является файлом РСВ");
        }

        //получение ключа для сортировки по важности pd (год+период+номкорр)
        internal static string KeyForOrderRsv(this FileInfo fi)
        {
            // Each missing attribute defaults to 0, but a Период code that DefineKvartalNumber
            // does not know throws, so one such file also stops FillData's file selection.
            CheckIsFileRsv(fi);

            var xdoc = XDocument.Load(fi.FullName);
            var xRpRoot = xdoc.Descendants("Документ").FirstOrDefault();

            var year = 0;
            var xAttribute = xRpRoot?.Attribute("ОтчетГод");
            if (xAttribute != null)
            {
                year = xAttribute.Value.ToInt();
            }

            var quarter = 0;
            xAttribute = xRpRoot?.Attribute("Период");
            if (xAttribute != null)
            {
                quarter = DefineKvartalNumber(xAttribute.Value.ToInt());
            }

            var num = 0;
            xAttribute = xRpRoot?.Attribute("НомКорр");
            if (xAttribute != null)
            {
                num = xAttribute.Value.ToInt();
            }

            // Year is padded to four digits and the correction number to three, so plain string
            // ordering sorts by year, then quarter, then correction; e.g. quarter 2 with НомКорр 1
            // gives "YYYY_2_001", which sorts after the original "YYYY_2_000".
            return $"{year:D4}_{quarter}_{num:D3}";
        }

        #endregion

        #endregion

        #region Способ отчетности
        /// <summary>
        /// Classifies a declaration by its НомКорр attribute; FillData throws for NotDefined.
        /// </summary>
        internal enum ReportType
        { NotDefined, Original, Corrective }

        internal static ReportType GetReportTypeRsv(this FileInfo fi)
        {
            CheckIsFileRsv(fi);

            var xdoc = XDocument.Load(fi.FullName);
            var xRpRoot = xdoc.Descendants("Документ").FirstOrDefault();

            var xAttribute = xRpRoot?.Attribute("НомКорр");
            // No НомКорр attribute gives NotDefined; the value 0 marks the original and any other
            // value a correction.
            if (xAttribute == null)
                return ReportType.NotDefined;
            return xAttribute.Value.ToInt() == 0 ? ReportType.Original : ReportType.Corrective;
        }
        #endregion

        #region Квартал
        /// <summary>
        /// Maps a declaration's period code to quarter 1 to 4; each case groups three codes, and
        /// any other code throws, which also makes KeyForOrderRsv and ReportPeriod throw for that
        /// file.
        /// </summary>
        internal static int DefineKvartalNumber(int periodCode)
        {
            //квартал, полугодие
            switch (periodCode)
            {
                //первый квартал, I полугодие, январь, январь-март
                case 21:
                case 51:
                case 83:
                {
                    return 1;
                }

                //II квартал, июль, апрель-июнь
                case 31:
                case 52:
                case 84:
                {
                    return 2;
                }

                //III квартал, август, июль-сентябрь
                case 33:
                case 53:
                case 85:
                {
                    return 3;
                }

                //IV квартал, II полугодие, 9 месяцев, октябрь, октябрь-декабрь
                case 34:
                case 86:
                case 90:
                {
                    return 4;
                }

                default:
                {
                    throw new Exception("Не удалось определить квартал");
                }
            }
        }
        #endregion

        #region Заполнение общего коллеуции RsvItem по датам
        
        internal static void FillData(IComparatorOptions options, out List<ReportItem> rsvData)
        {
            // The out list is created before any check, so the caller gets an empty list, not
            // null, when no file matches or the loop stops early.
            rsvData = new List<ReportItem>();

            var comparePeriod = new DateRange(options.PeriodBegin, options.PeriodEnd);

            // Files are searched in all subdirectories and the .xml extension is matched
            // case-insensitively; ordering by KeyForOrderRsv loads earlier quarters and lower
            // correction numbers first, which the corrective branch below relies on.
            var Files = new DirectoryInfo(options.PackDirectory).EnumerateFiles("*", SearchOption.AllDirectories).Where(f => f.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
                .Where(p => p.IsFileRsv() && p.ReportPeriod().IsOverlaps(comparePeriod))
                .OrderBy(KeyForOrderRsv).ToList();
            if (Files.Count < 1)
                return;

            var count = 0;
            // The progress total is the number of selected files, and the first message shows 0
            // processed.
            using (var progress = new Progress((uint)Files.Count, $"Обработано файлов: {count} из {Files.Count}"))
            {
                foreach (var fInfo in Files)
                {
                    //выгружаем все данные из отчета
                    var cur = fInfo.GetRsvData(comparePeriod);
                    //проверяем ОРИГИНАЛ или КОРРЕКТИВНЫЙ отчет
                    switch (fInfo.GetReportTypeRsv())
                    {
                        // An original adds all its items without checking for equal ones already
                        // present.
                        case ReportType.Original:
                        {
                            //если ОРИГИНАЛ, грузим целиком и далее
                            rsvData.AddRange(cur);
                            break;
                        }

                        case ReportType.Corrective:
                        {
                            //если Анулирование - удаляем все строки из общего массива
                            // если грузим файл с большим порядковым номер - данные перетираются  более старыми корректировками
                            foreach (var d in cur)
                            {
                                // Each item of a correction is applied by its ActionType; an
                                // ActionType not listed here leaves rsvData unchanged.
                                switch (d.ActionType)
                                {
                                    case Comparator.ActionType.Undefined:
                                    case Comparator.ActionType.Insert:
                                    {
                                        // Insert and Undefined add the item only when no equal
                                        // item (by ReportItem's own equality) is already present,
                                        // so rows sent again are not doubled.
                                        if (!rsvData.Contains(d))
                                            rsvData.Add(d);
                                        break;
                                    }

                                    case Comparator.ActionType.Delete:
                                    {
                                            // Delete removes only the first equal item, and
                                            // nothing happens when no earlier file supplied one.
                                            if (rsvData.Contains(d))
                                                rsvData.Remove(d);
                                        break;
                                    }     
                                }
                            }
                            break;
                        }

                        default:
                        {
                            // A file without НомКорр stops the whole run with this exception;
                            // items gathered so far stay in rsvData.
                            throw new Exception("Не удалось определить тип отчета: " + fInfo.FullName);
                        }
                    }

                    progress.Update($"Обработано файлов: {++count} из {Files.Count}");
                    // When Increment returns true the method returns at once; later files are not
                    // read and rsvData keeps what was gathered.
                    if (progress.Increment())
                        return;
                }
            }
        }

        #endregion
    }
}
