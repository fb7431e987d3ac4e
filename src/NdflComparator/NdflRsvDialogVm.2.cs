/*
 * Holds a dialog view model for choosing the period and data directory used to compare 6-НДФЛ and
 * РСВ sums, plus NdflRsvPrint, which writes the comparison into sheets copied from an Excel
 * template. The view model validates through the IDataErrorInfo indexer, and ButtonOkIsEnabled
 * calls that indexer with a null column name to check every rule at once. PrintCompare picks a
 * template sheet by year, and PrintRsv then writes one sheet per РСВ organisation and marks each
 * matching 6-НДФЛ entry as compared. PrintNdfl6 then adds sheets for the 6-НДФЛ entries left
 * unmatched, but only when no single INN was requested. The workbook is shown if any sheet was
 * added and closed otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using JetBrains.Annotations;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.FP2;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Reporting.Rsv2017;

namespace TelnoVik.KZ.COM.NdflComparator
{
    public class NdflRsvDialogVm : BaseNotifyPropertyChanged, IDataErrorInfo
    {
        public IDictionary<int, string> Years { get; }
        public IDictionary<int, string> Months { get; }

        /// <summary>
        /// Year 0 ("-") stands for "not chosen" and fails validation; the real years run from 2018
        /// to the current year, and Months is keyed by the quarter-end months 3, 6, 9 and 12.
        /// </summary>
        protected NdflRsvDialogVm()
        {
            Years = new Dictionary<int, string> {{0, "-"}};
            var currentYear = DateTime.Now.Year;
            for (var year = 2018; year <= currentYear; year++)
            {
                Years.Add(year, year.ToString());
            }

            Months = new Dictionary<int, string>
            {
                {3, ReportsDesigns.CalcPeriodName(ReportPeriodSelection.Quarter, 3)},
                {6, ReportsDesigns.CalcPeriodName(ReportPeriodSelection.Quarter, 6)},
                {9, ReportsDesigns.CalcPeriodName(ReportPeriodSelection.Quarter, 9)},
                {12, ReportsDesigns.CalcPeriodName(ReportPeriodSelection.Quarter, 12)}
            };
        }

        public NdflRsvDialogVm([NotNull] ChecksumCompareOptions checksumCompareOptions) : this()
        {
            // The ref arguments write _year and _month directly, bypassing the setters, so no
            // change notifications are raised during construction.
            ReportsDesigns.CalcCurrentPeriod(DateTime.Parse(string.Format("01.{0}.{1}", checksumCompareOptions.Month, checksumCompareOptions.Year)), ReportPeriodSelection.Quarter, ref _year, ref _month);
            PackDirectory = checksumCompareOptions.PackDirectory;
        }

        #region Properties(public)

        private string _packDirectory;
        public string PackDirectory
        {
            get { return _packDirectory; }
            set
            {
                // Setting an equal value returns before notifying, and each change also
                // re-notifies ButtonOkIsEnabled because validity depends on this field.
                if (value == _packDirectory)
                    return;
                _packDirectory = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("PackDirectory");
            }
        }

        public bool ButtonOkIsEnabled
        {
            // A null or empty message means every rule passed.
            get { return string.IsNullOrEmpty(this[null]); }
        }

        private int _year;
        public int Year
        {
            get { return _year; }
            set
            {
                if (value == _year)
                    return;
                _year = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("Year");
            }
        }

        private int _month;
        public int Month
        {
            get { return _month; }
            set
            {
                if (value == _month)
                    return;
                _month = value;
                OnPropertyChanged("ButtonOkIsEnabled");
                OnPropertyChanged("Month");
            }
        }

        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// An empty column name runs all rules and returns the first failure, checking Year first
        /// and then PackDirectory; Month is never checked. For example, Year 2021 with an empty
        /// PackDirectory gives the "Не указан каталог" message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (string.IsNullOrEmpty(columnName) || columnName == "Year")
                {
                    if (Year == 0)
                        return "Должен быть указан отчетный период";
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "PackDirectory")
                {
                    if (string.IsNullOrEmpty(PackDirectory))
                        return "Не указан каталог с данными для сверки";
                    if (!Directory.Exists(PackDirectory))
                        return "Указанный каталог не существует";
                }

                return null;
            }
        }

        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        public string Error { get; }
        #endregion
    }

    public class NdflRsvDialogVmMock : NdflRsvDialogVm
    {
        /// <summary>
        /// Runs the protected constructor first, so Years and Months are filled; the values below
        /// then go through the setters and raise notifications.
        /// </summary>
        public NdflRsvDialogVmMock()
        {
            PackDirectory = @"D:\_temp2";
            Year = DateTimeHelpers.AbsMonthToDate(349).Year;
        }
    }

    public class NdflRsvPrint
    {
        /// <summary>
        /// _cntSheet numbers the copied sheets. _cntProgress is shared by PrintRsv and PrintNdfl6,
        /// so progress keeps counting across both loops.
        /// </summary>
        private int _cntSheet = 1;
        private int _cntProgress = 1;
        private IWorksheet _sheetTemp { get; set; }

        private string _cellResult
        {
            // For example, 2019 writes to R15, while 2020 and later write to R17.
            get { return Year < 2020 ? "R15" : "R17"; }
        }
        private ManagersCommon _managers { get; }
        private ChecksumCompareOptions _checksumCompareOptions { get; }
        public bool FlagOrgAlreadySelectedNdfl6 { get; set; }
        private string NeedInnRsv { get; set; }
        private int Year { get { return _checksumCompareOptions.Year; } }

        public NdflRsvPrint(ManagersCommon managers, ChecksumCompareOptions checksumCompareOptions)
        {
            _managers = managers;
            _checksumCompareOptions = checksumCompareOptions;
            FlagOrgAlreadySelectedNdfl6 = false;
            // An OrgId of 0 leaves NeedInnRsv null, which means no INN filter, and PrintCompare
            // then also prints the 6-НДФЛ-only sheets.
            if (_checksumCompareOptions.OrgId != 0)
            {
                NeedInnRsv = managers.EnterpriseList[_checksumCompareOptions.OrgId].Var("ИНН");
            }
        }

        public bool PrintCompare(List<RsvNdfl6CompareSumms> ndfl6CompareSumms,
            List<RsvNdfl6CompareSumms> rsvCompareSumms)
        {
            var officeService = _managers.OfficeService;
            // The total equals both list counts, matching the single progress step each loop takes
            // per item.
            using (var progress = new Progress((uint)(ndfl6CompareSumms.Count + rsvCompareSumms.Count),
                "Печать формы сравнения сумм 6-НДФЛ и РСВ"))
            {
                using (var books = new KZ.Common.Utilities.DisposableList<IWorkbook>())
                {
                    var pathXlt = _managers.Options.UpdatePath(@"TABREFER\ndfl_rsv_compare.xlt");
                    var template = Path.GetFullPath(pathXlt);
                    var report = officeService.OpenWorkbook(template);
                    books.Add(report);
                    report.Caption = "Сравнение 6-НДФЛ и РСВ";
                    var sheet2016 = report.GetWorksheet(1);
                    var sheet2020 = report.GetWorksheet("2020");
                    var sheet2021 = report.GetWorksheet("2021");
                    // For example, 2019 uses the first sheet, 2020 uses "2020", and 2022 uses
                    // "2021".
                    _sheetTemp = Year >= 2021 ? sheet2021 : Year == 2020 ? sheet2020 : sheet2016;
                    // Taken before printing, so any sheet copies added later show up as growth in
                    // the count.
                    var initCount = report.WorksheetsCount;

                    // Must run before PrintNdfl6, which skips the entries that this call marks as
                    // AlreadyCompared.
                    PrintRsv(progress, rsvCompareSumms, ndfl6CompareSumms);
                    if (string.IsNullOrEmpty(NeedInnRsv))
                    {
                        PrintNdfl6(progress, ndfl6CompareSumms);
                    }
                    // On success the first printed sheet is activated, the three template sheets
                    // are hidden, and the workbook is shown and detached.
                    if (report.WorksheetsCount > initCount)
                    {
                        report.GetWorksheet(initCount + 1).Activate();
                        sheet2016.Visible = false;
                        sheet2020.Visible = false;
                        sheet2021.Visible = false;
                        report.Visible = true;
                        report.Detach();
                        return true;
                    }
                    else
                    {
                        report.Close();
                        report.Detach();
                        return false;
                    }
                }
            }
        }

        private void PrintRsv(Progress progress,
            List<RsvNdfl6CompareSumms> rsvCompareSumms,
            List<RsvNdfl6CompareSumms> ndfl6CompareSumms)
        {
            foreach (var rsvSum in rsvCompareSumms)
            {
                // When Update returns true, the remaining items are skipped and PrintCompare
                // carries on with the next step.
                if (progress.Update((uint)_cntProgress++, "Печать формы сравнения сумм 6-НДФЛ и РСВ"))
                    return;

                // Passes either when there is no INN filter or when this organisation's INN equals
                // NeedInnRsv.
                if (string.IsNullOrEmpty(NeedInnRsv) || !(rsvSum.InnOrganization != NeedInnRsv))
                {
                    // Takes the first 6-НДФЛ entry with the same INN, or null if there is none.
                    var ndfl6 = ndfl6CompareSumms.Find(item => item.InnOrganization == rsvSum.InnOrganization);
                    // When FlagOrgAlreadySelectedNdfl6 is true, РСВ organisations without a
                    // matching 6-НДФЛ entry get no sheet.
                    if (ndfl6 != null || !FlagOrgAlreadySelectedNdfl6)
                    {
                        // Sheet names are the running number followed by the INN, for example "1.
                        // " plus the INN.
                        var sheet = _sheetTemp.MakeCopy(string.Format("{0}. {1}", _cntSheet++, rsvSum.InnOrganization));
                        PrintCommonInf(sheet, rsvSum.NameOrganization, rsvSum.InnOrganization);

                        // The cell layout depends on the year: 2020 fills both CH12 and CH13,
                        // years before 2020 fill only CH12, and 2021 onward fill only CH13 here.
                        if (Year < 2021)
                        {
                            sheet.Range("CH12").Value = rsvSum.CompareSum;
                        }                        
                        if (Year >= 2020)
                        {
                            sheet.Range("CH13").Value = rsvSum.CompareSum2;
                        }

                        if (ndfl6 == null)
                        {
                            sheet.Range(_cellResult).Value = "Не найдены файлы типа 6-НДФЛ за указанный период";
                        }
                        else
                        {
                            sheet.Range("CH11").Value = ndfl6.CompareSum;
                            if (Year >= 2021)
                            {
                                sheet.Range("CH12").Value = ndfl6.CompareSum2;
                            }
                            if (Year >= 2020)
                            {
                                // The 1e-08 tolerance lets equal sums pass despite floating
                                // rounding. For example, in 2021, with 6-НДФЛ sums of 100 and 90
                                // and a РСВ CompareSum2 of 95, flagFirst is true and flagSecond is
                                // false, so the result turns red and CH15 is coloured red.
                                var flagFirst = Year >= 2021
                                    ? ndfl6.CompareSum >= rsvSum.CompareSum2 - 1e-08
                                    : ndfl6.CompareSum >= rsvSum.CompareSum - 1e-08;
                                var flagSecond = Year >= 2021
                                    ? ndfl6.CompareSum2 >= rsvSum.CompareSum2 - 1e-08
                                    : ndfl6.CompareSum >= rsvSum.CompareSum2 - 1e-08;
                                var flag = flagFirst && flagSecond;
                                sheet.Range(_cellResult).Value = "Контрольные соотношения " + (flag ? "выполнены!" : "не выполнены!");
                                sheet.Range(_cellResult).Font.Color = flag ? System.Drawing.Color.Green.ToArgb() : System.Drawing.Color.Red.ToArgb();
                                if (!flagFirst)
                                    sheet.Range("CH14").Font.Color = System.Drawing.Color.Red.ToArgb();

                                if (!flagSecond)
                                    sheet.Range("CH15").Font.Color = System.Drawing.Color.Red.ToArgb();
                            }
                            else
                            {
                                // Before 2020 there is a single check, and a failure colours CH13
                                // red.
                                var flag = ndfl6.CompareSum >= rsvSum.CompareSum - 1e-08;
                                sheet.Range(_cellResult).Value = "Контрольное соотношение " + (flag ? "выполнено!" : "не выполнено!");
                                sheet.Range(_cellResult).Font.Color = flag ? System.Drawing.Color.Green.ToArgb() : System.Drawing.Color.Red.ToArgb();
                                if (!flag)
                                    sheet.Range("CH13").Font.Color = System.Drawing.Color.Red.ToArgb();
                            }
                            // Marked so that PrintNdfl6 doesn't print this entry again.
                            ndfl6.AlreadyCompared = true;
                        }
                    }
                }
            }
        }

        private void PrintNdfl6(Progress progress,
            List<RsvNdfl6CompareSumms> ndfl6CompareSumms)
        {
            foreach (var ndfl6 in ndfl6CompareSumms)
            {
                if (progress.Update((uint)_cntProgress++, "Печать формы сравнения сумм РСВ и 6-НДФЛ"))
                    return;

                // Entries left unmatched by PrintRsv get their own sheet stating that no РСВ files
                // were found.
                if (!ndfl6.AlreadyCompared)
                {
                    var sheet = _sheetTemp.MakeCopy(string.Format("{0}. {1}", _cntSheet++, ndfl6.InnOrganization));
                    PrintCommonInf(sheet, ndfl6.NameOrganization, ndfl6.InnOrganization);
                    sheet.Range("CH11").Value = ndfl6.CompareSum;
                    if (Year >= 2021)
                    {
                        sheet.Range("CH12").Value = ndfl6.CompareSum2;
                    }
                    sheet.Range(_cellResult).Value = "Не найдены файлы типа РСВ за указанный период";
                }
            }
        }

        private void PrintCommonInf(IWorksheet sh, string nameOrganization, string innOrganization)
        {
            // For example, Month 12 of 2021 gives "за 2021 год"; other months use the quarter name
            // followed by the year and "года".
            var period = _checksumCompareOptions.Month == 12
                ? $"за {_checksumCompareOptions.Year} год"
                : $"за {ReportsDesigns.CalcPeriodName(ReportPeriodSelection.Quarter, _checksumCompareOptions.Month)} {_checksumCompareOptions.Year} года";
            sh.Range("A3").Value = period.ToUpper();
            sh.Range("A5").Value = nameOrganization;
            if (nameOrganization.Length > 90)
            {
                // Integer division scales the row height; for example, a 200-character name gives
                // 200 / 90 + 1 = 3 times the height.
                sh.Range("A5").RowHeight *= (nameOrganization.Length / 90 + 1);
            }
            sh.Range("A7").Value = innOrganization;
        }
    }
}
