/*
 * Runs the 6-NDFL versus RSV comparison for the year and month held in a ChecksumCompareOptions
 * object. ShowComparatorDialog builds or edits those options through NdflRsvDialog. StartCompare
 * reads every XML file under the chosen folder, keeps files of the matching period with correction
 * number 0, and totals two sums per InnOrganization in separate 6-NDFL and RSV lists. The lists go
 * to NdflRsvPrint together with the options and FlagOrgAlreadySelectedNdfl6. The options must
 * already be set, either by the two-argument constructor or by a confirmed dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.Reporting.Ndfl2;
using TelnoVik.KZ.Reporting.Rsv2017;

namespace TelnoVik.KZ.COM.NdflComparator
{
    /// <summary>
    /// Сверка сумм 6-НДФЛ и РСВ
    /// </summary>
    public class NdflRsvComparator
    {
        private List<RsvNdfl6CompareSumms> LRsvCompareSumms { get; set; }
        private List<RsvNdfl6CompareSumms> LNdfl6CompareSumms { get; set; }

        public bool FlagOrgAlreadySelectedNdfl6 { get; set; }

        private readonly ManagersCommon _managersCommon;
        private ChecksumCompareOptions _checksumCompareOptions;

        public NdflRsvComparator(ManagersCommon managers)
        {
            _managersCommon = managers;
        }

        public NdflRsvComparator(ManagersCommon managers, ChecksumCompareOptions options)
        {
            _managersCommon = managers;
            _checksumCompareOptions = options;
        }

        /// <summary>
        /// Сверка 6-НДФЛ и РСВ
        /// </summary>
        public void StartCompare()
        {
            // The lists are created fresh on each run, so sums from an earlier run are not carried
            // over.
            LRsvCompareSumms = new List<RsvNdfl6CompareSumms>();
            LNdfl6CompareSumms = new List<RsvNdfl6CompareSumms>();
            using (var progressBar = new Progress(3, "Подготовка", ProgressFlags.Default, "Сверка сумм 6-НДФЛ и РСВ"))
            {
                progressBar.Increment();

                // This throws if the folder holds no XML files, and the exception is not caught
                // here.
                ReadInfFromFiles();
                // The early return sits inside the using block, so the progress window is still
                // disposed.
                if (LRsvCompareSumms.Count == 0 && LNdfl6CompareSumms.Count == 0)
                {
                    MsgBox.ShowError("Не найдены файлы типов РСВ, 6 - НДФЛ за указанный период. Сверка невозможна!");
                    return;
                }
                progressBar.Increment();

                progressBar.Update("Сверка данных");
                // FlagOrgAlreadySelectedNdfl6 is passed on to the printer. A false result means
                // nothing was compared.
                if (!new NdflRsvPrint(_managersCommon, _checksumCompareOptions)
                {
                    FlagOrgAlreadySelectedNdfl6 = FlagOrgAlreadySelectedNdfl6
                }.PrintCompare(LNdfl6CompareSumms, LRsvCompareSumms))
                {
                    MsgBox.ShowError("Нет данных для сравнения. Сверка невозможна!");
                }
                progressBar.Increment();
            }
        }

        public bool ShowComparatorDialog()
        {
            // Options are built only once per instance, taking year and month from the system
            // month and the folder from the saved setting. Later calls reuse the object, so the
            // dialog shows the previous choices.
            if (_checksumCompareOptions == null)
            {
                var curDate = _managersCommon.Options.SystemMonth.AbsMonthToDate();
                _checksumCompareOptions = new ChecksumCompareOptions
                {
                    Year = curDate.Year,
                    Month = curDate.Month,
                    PackDirectory = Properties.Settings.Default.ComparatorImportPath
                };
            }

            var vm = new NdflRsvDialogVm(_checksumCompareOptions);
            var dialog = new NdflRsvDialog(vm);
            dialog.SetActiveWindowAsOwner();
            dialog.ShowDialog();
            // On confirmation the values are written back into the same options object, so a
            // caller that supplied it sees the changes. The folder is also saved as a setting.
            if (dialog.DialogResult ?? false)
            {
                Properties.Settings.Default.ComparatorImportPath = vm.PackDirectory;
                Properties.Settings.Default.SaveSettings();

                _checksumCompareOptions.Year = vm.Year;
                _checksumCompareOptions.Month = vm.Month;
                _checksumCompareOptions.PackDirectory = vm.PackDirectory;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Читаем информацию из выбранного каталога
        /// </summary>
        private void ReadInfFromFiles()
        {
            // A null _checksumCompareOptions fails here, which is why options must be set before
            // StartCompare.
            var dInfo = new DirectoryInfo(_checksumCompareOptions.PackDirectory);
            List<FileInfo> lFileInfo = dInfo.EnumerateFiles("*", SearchOption.AllDirectories).Where(f => f.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase)).ToList();
            if (lFileInfo.Count < 1)
            {
                throw (new Exception("В каталоге нет файлов для сверки"));
            }
            var numFilesRead = 0;
            using (var progressBar = new Progress((uint)lFileInfo.Count, string.Format("Обработано файлов: {0} из {1}", numFilesRead, lFileInfo.Count), ProgressFlags.Default))
            {
                foreach (var fiFileName in lFileInfo)
                {
                    progressBar.Update(string.Format("Обработано файлов: {0} из {1}", ++numFilesRead, lFileInfo.Count));
                    progressBar.Increment();

                    // "NDFL6.2" must be tested before "NDFL6", because those names also contain
                    // "NDFL6" and would otherwise go to the older parser.
                    if (fiFileName.Name.Contains("NDFL6.2"))
                    {
                        //Работа с файлами типа 6-НДФЛ
                        Ndfl6v2021HelperCompare helperN6 = new Ndfl6v2021HelperCompare(fiFileName.FullName);
                        // A file counts only if its form matches, its year and month equal the
                        // options, and its correction number is 0.
                        if ((helperN6.IsNdfl6v2021) && ((int)helperN6.Year == _checksumCompareOptions.Year)
                            && ((int)helperN6.Month == _checksumCompareOptions.Month) && (helperN6.NumCorr == 0))
                        {
                            AddNdfl6CompareSumms(LNdfl6CompareSumms, helperN6);
                        }
                    }
                    else if (fiFileName.Name.Contains("NDFL6"))
                    {
                        //Работа с файлами типа 6-НДФЛ
                        Ndfl6HelperCompare helperN6 = new Ndfl6HelperCompare(fiFileName.FullName);
                        if ((helperN6.IsNdfl6) && (helperN6.isVerAfter_5_02) && ((int)helperN6.Year == _checksumCompareOptions.Year) 
                            && ((int)helperN6.Month == _checksumCompareOptions.Month) && (helperN6.NumCorr == 0))
                        {
                            AddNdfl6CompareSumms(LNdfl6CompareSumms, helperN6);
                        }
                    } 
                    else if (fiFileName.Name.Contains("RASCHSV"))
                    {
                        //Работа с файлами типа РСВ
                        Rsv2017HelperCompare helperRsv = new Rsv2017HelperCompare(fiFileName.FullName);
                        if ((helperRsv.IsRsv2017) && (helperRsv.isVerAfter_5_01) && ((int)helperRsv.Year == _checksumCompareOptions.Year) 
                            && ((int)helperRsv.Month == _checksumCompareOptions.Month) && (helperRsv.NumCorr == 0))
                        {
                            AddRsvCompareSumms(LRsvCompareSumms, helperRsv);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both 6-NDFL helper kinds come in through the shared interface, so they merge into one
        /// list. Sums with an equal InnOrganization add up: two files for one organization with
        /// CompareSum 100 and 50 give an entry of 150. NameOrganization stays as taken from the
        /// first file.
        /// </summary>
        private void AddNdfl6CompareSumms(List<RsvNdfl6CompareSumms> ndfl6CompareSumms, INdfl6Compare ndfl6Helper)
        {
            int posFind = ndfl6CompareSumms.FindIndex(sum => sum.InnOrganization == ndfl6Helper.InnOrganization);
            if (posFind != -1)
            {
                ndfl6CompareSumms[posFind].CompareSum += ndfl6Helper.CompareSum;
                ndfl6CompareSumms[posFind].CompareSum2 += ndfl6Helper.CompareSum2;
            }
            else
            {
                ndfl6CompareSumms.Add(new RsvNdfl6CompareSumms
                {
                    InnOrganization = ndfl6Helper.InnOrganization,
                    NameOrganization = ndfl6Helper.NameOrganization,
                    CompareSum = ndfl6Helper.CompareSum,
                    CompareSum2 = ndfl6Helper.CompareSum2
                });
            }
        }

        private void AddRsvCompareSumms(List<RsvNdfl6CompareSumms> rsvCompareSumms, Rsv2017HelperCompare rsvHelper)
        {
            // This is the same merge as for 6-NDFL, keyed by InnOrganization.
            int posFind = rsvCompareSumms.FindIndex(sum => sum.InnOrganization == rsvHelper.InnOrganization);
            if (posFind != -1)
            {
                // SumIncome_030 goes into CompareSum and SumIncome_050 into CompareSum2, the same
                // slots the 6-NDFL list uses for its two sums.
                rsvCompareSumms[posFind].CompareSum += rsvHelper.SumIncome_030;
                rsvCompareSumms[posFind].CompareSum2 += rsvHelper.SumIncome_050;
            }
            else
            {
                rsvCompareSumms.Add(new RsvNdfl6CompareSumms
                {
                    InnOrganization = rsvHelper.InnOrganization,
                    NameOrganization = rsvHelper.NameOrganization,
                    CompareSum = rsvHelper.SumIncome_030,
                    CompareSum2 = rsvHelper.SumIncome_050
                });
            }
        }
    }
}
