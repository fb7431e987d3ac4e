/*
 * Reads one RSV XML file. The constructor takes the report period from the file via RsvHelper and
 * loads the XML. GetData makes one ReportItem for each payment record whose month falls in the
 * requested period. For a corrective report it also adds Delete items for months of the report
 * period that have no record. GetDataInCollection instead merges people into a shared PersonData
 * list keyed by SNILS: it first clears a corrected quarter, then adds the months with non-zero
 * amounts. From 2020 on, the month attribute is converted through the quarter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.PFR;
using TelnoVik.KZ.Core.PFR.Seniority;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    internal class RsvDataGetter
    {
        private readonly XDocument _doc;
        private readonly string _fileName;
        /// <summary>
        /// Set only at the start of GetData and GetDataInCollection; GetPersonPayments reads it, so
        /// it works correctly only when called from those.
        /// </summary>
        private RsvHelper.ReportType _reportType;
        private readonly DateRange _requestedPeriod;
        private readonly DateRange _reportPeriod;
 

        public RsvDataGetter(string fileName, DateRange requestedPeriod)
        {
            _fileName = fileName;
            _requestedPeriod = requestedPeriod;
            // The report period comes from RsvHelper and the file's FileInfo; the whole XML is
            // loaded here, so a load failure throws from the constructor.
            _reportPeriod = RsvHelper.ReportPeriod(new FileInfo(_fileName));
            _doc = XDocument.Load(fileName);
        }

        private bool IsRsv2020
        {
            // Decided by the year in which the report period ends.
            get { return _reportPeriod.End.Year >= 2020; }
        }

        private int Quarter
        {
            get { return _reportPeriod.End.Month.YearMonthToQuarter(); }
        }

        public List<ReportItem> GetData()
        {
            _reportType = RsvHelper.GetReportTypeRsv(new FileInfo(_fileName));
            var retval = new List<ReportItem>();
            // Each insured-person block is handled on its own; blocks without recipient data are
            // skipped.
            foreach (var perSvStrahNode in _doc.Descendants("ПерсСвСтрахЛиц"))
            {
                var persDate = perSvStrahNode.Descendants("ДанФЛПолуч").FirstOrDefault();
                if (persDate == null)
                    continue;
                var personItem = GetPerData(persDate);
                var payments = GetPersonPayments(perSvStrahNode, personItem);
                // Only Original and Corrective reports add anything to the result.
                switch (_reportType)
                {
                    case RsvHelper.ReportType.Original:
                        retval.AddRange(payments);
                        break;
                    case RsvHelper.ReportType.Corrective:
                        // Example: report period April–June, requested May–December. April is
                        // skipped as outside the request, May is skipped if it already has a
                        // payment, and June with no record gets a Delete item.
                        for (var mAbs = _reportPeriod.Start.ToAbsMonth(); mAbs <= _reportPeriod.End.ToAbsMonth(); mAbs++)
                        {
                            if (mAbs < _requestedPeriod.Start.ToAbsMonth() || mAbs > _requestedPeriod.End.ToAbsMonth())
                                continue;
                            if (payments.Exists(item => item.AbsMonth == mAbs))
                                continue;

                            payments.Add(new ReportItem
                                             {
                                                 PersonItem = personItem,
                                                 Period = new DateRange(mAbs.AbsMonthToDate().ToFirstDayInMonth(), mAbs.AbsMonthToDate().ToLastDayInMonth()),
                                                 ActionType = Comparator.ActionType.Delete,
                                                 SourceFileName = _fileName,
                                                 DataType = ReportItem.ReportDataType.Rsv
                                             });
                        }
                        retval.AddRange(payments);
                        break;
                }
            }
            return retval;
        }

        public List<PersonData> GetDataInCollection(List<PersonData> listPersonData)
        {
            _reportType = RsvHelper.GetReportTypeRsv(new FileInfo(_fileName));
            foreach (var perSvStrahNode in _doc.Descendants("ПерсСвСтрахЛиц"))
            {
                var persDate = perSvStrahNode.Descendants("ДанФЛПолуч").FirstOrDefault();
                if (persDate == null)
                    continue;

                // Any missing SNILS or name attribute becomes an empty string.
                var currentPersonData = new PersonData(persDate.Attribute("СНИЛС")?.Value ?? "", persDate.Descendants("ФИО").FirstOrDefault()?.Attribute("Фамилия")?.Value ?? "", persDate.Descendants("ФИО").FirstOrDefault()?.Attribute("Имя")?.Value ?? "", persDate.Descendants("ФИО").FirstOrDefault()?.Attribute("Отчество")?.Value ?? "");

                PersonData currentPerson;
                // People are merged by exact SNILS string, so the same person keeps one entry
                // across files.
                if (listPersonData.Exists(x => x.Snils == currentPersonData.Snils))
                    currentPerson = listPersonData.Find(x => x.Snils == currentPersonData.Snils);
                else
                {
                    currentPerson = currentPersonData;
                    listPersonData.Add(currentPerson);
                }
                // A corrective file first removes its quarter from the person's periods, so its
                // own data replaces periods added by files processed earlier.
                if (_reportType == RsvHelper.ReportType.Corrective)
                {
                    // Despite its name this holds a calendar month: for example, a start in April
                    // clears April, May and June.
                    var mAbs = _reportPeriod.Start.Month;
                    for (var i = 0; i < 3; i++)
                    {
                        var date = new DateTime(_reportPeriod.Start.Year, mAbs + i, 1);
                        currentPerson.RsvPeriod.Exclude(new DateRange(date, date.ToLastDayInMonth()));
                    }
                    currentPerson.RsvQuarter.Exclude(_reportPeriod);
                }
                // A missing attribute parses to whatever Atoi gives for an empty string; from 2020
                // on the flag is always treated as 1.
                int prizOps = (perSvStrahNode.Descendants("ДанФЛПолуч").FirstOrDefault()?.Attribute("ПризОПС")?.Value ?? "").Atoi();
                if (IsRsv2020)
                    prizOps = 1;
                AddPeriods(perSvStrahNode,
                            currentPerson.RsvPeriod,
                            currentPerson.RsvQuarter,
                            prizOps);
            }
            return listPersonData;
        }

        /// <summary>
        /// Before 2020 the Месяц attribute is the calendar month; from 2020 it is converted with
        /// the report's quarter. The year always comes from the start of the report period, and a
        /// missing attribute throws.
        /// </summary>
        private DateTime GetMonth(XElement payment)
        {
            var monthAttr = payment.Attribute("Месяц");
            if (monthAttr == null)
                throw new Exception("В файле РСВ \"" + _fileName + "\" не удалось определить месяц");

            int month = monthAttr.Value.ToInt();
            if (IsRsv2020)
                month = Quarter.QuarterToYearMonth(month);
            return new DateTime(_reportPeriod.Start.Year, month, 1);
        }

        private void AddPeriods(XElement person, TelnoVik.KZ.Core.DateRangeCollection<string> periods, TelnoVik.KZ.Core.DateRangeCollection<string> periodsPrizOps, int prizOps)
        {
            var payments = person.Descendants("СвВыплМК");
            // With the flag set, the whole report period is recorded once per person, whether or
            // not it has payments.
            if (prizOps == 1)
                periodsPrizOps.Add(_reportPeriod, _fileName);
            foreach (var payment in payments)
            {
                var month = GetMonth(payment);
                // The month's first day, taken as a single-day range, decides whether the record
                // falls in the requested period.
                if (!DateRange.IsOverlaps(new DateRange(month, month), _requestedPeriod))
                    continue;
                var insuranceCharges = payment.Attribute("НачислСВ") != null ? payment.Attribute("НачислСВ")?.Value : "";
                var agreementPayment = payment.Attribute("ВыплОПСДог") != null ? payment.Attribute("ВыплОПСДог")?.Value : "";
                var socPayment = payment.Attribute("ВыплОПС") != null ? payment.Attribute("ВыплОПС")?.Value : "";
                var paymentAmount = payment.Attribute("СумВыпл") != null ? payment.Attribute("СумВыпл")?.Value : "";

                // The month is added only if at least one of the four amounts is non-zero beyond
                // 1e-8.
                if (Math.Abs((insuranceCharges ?? "").Atof()) >= 0.00000001 ||
                    Math.Abs((agreementPayment ?? "").Atof()) >= 0.00000001 ||
                    Math.Abs((socPayment ?? "").Atof()) >= 0.00000001 ||
                    Math.Abs((paymentAmount ?? "").Atof()) >= 0.00000001)
                    
                    periods.Add(new DateRange(month, month.ToLastDayInMonth()), _fileName);
            }
        }

        /// <summary>
        /// The SNILS is normalized with MakeGoodSnils. A missing ФИО element throws, while missing
        /// name parts become empty, e.g. only a surname gives "SURNAME  " in upper case.
        /// </summary>
        private static PersonItem GetPerData(XElement persData)
        {
            var snilsNode = persData.Attribute("СНИЛС");
            var snils = PersonData.MakeGoodSnils(snilsNode == null ? "" : snilsNode.Value);
            var payments = persData.Descendants("ФИО");
            XElement xElement = payments.FirstOrDefault();
            if (xElement == null)
                throw new Exception("не удалось определить ФИО");
            var familN = xElement.Attribute("Фамилия");
            var familiya = familN == null ? "" : familN.Value;
            var imyaN = xElement.Attribute("Имя");
            var imya = imyaN == null ? "" : imyaN.Value;
            var otchestvoN = xElement.Attribute("Отчество");
            var otchestvo = otchestvoN == null ? "" : otchestvoN.Value;
            
            var fio = (familiya + " " + imya + " " + otchestvo).ToUpperInvariant();
            var personItem = new PersonItem
                            {
                                Fio = fio,
                                Snils = snils
                            };
            return personItem;
        }

        /// <summary>
        /// Gives one item per payment record in the requested period. The action is Add, or Delete
        /// when a corrective report shows an all-zero month.
        /// </summary>
        private List<ReportItem> GetPersonPayments(XElement person, PersonItem personItem)
        {
            var retval = new List<ReportItem>();
            var payments = person.Descendants("СвВыплМК");
            foreach (var payment in payments)
            {
                var month = GetMonth(payment);
                var requestedPeriod = new DateRange(month, month);
                if (!DateRange.IsOverlaps(requestedPeriod, _requestedPeriod))
                    continue;
                var actionType = Comparator.ActionType.Add;
                if (IsZeroMonthPayment(payment))
                {
                    if (_reportType == RsvHelper.ReportType.Corrective)
                        actionType = Comparator.ActionType.Delete;
                }

                var reportItem = new ReportItem
                                    {
                                        Period = new DateRange(month, month.ToLastDayInMonth()), 
                                        PersonItem = personItem,
                                        SourceFileName = _fileName,
                                        ActionType = actionType,
                                        DataType = ReportItem.ReportDataType.Rsv
                                    };
                retval.Add(reportItem);
            }
            return retval;
        }

        /// <summary>
        /// Zero means the absolute values of the four amounts add up to less than 0.001; missing
        /// attributes count as 0.
        /// </summary>
        private bool IsZeroMonthPayment(XElement payment)
        {
            return Math.Abs(ToDouble(payment.Attribute("СумВыпл"))) +
                   Math.Abs(ToDouble(payment.Attribute("НачислСВ"))) +
                   Math.Abs(ToDouble(payment.Attribute("ВыплОПС"))) +
                   Math.Abs(ToDouble(payment.Attribute("ВыплОПСДог")))
                   < 0.001;
        }

        private double ToDouble(XAttribute attribute)
        {
            if (attribute == null)
                return 0;
            return attribute.Value.ToDouble();
        }
    }
}
