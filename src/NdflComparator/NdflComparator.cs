/*
 * Runs the 2-NDFL versus 6-NDFL sum comparison for one year. ShowComparatorDialog collects the
 * year and pack folder, or the three-argument constructor supplies them. StartCompare then calls
 * ReadInfFromFiles, which scans the folder tree for XML files, keeps those that pass form, version
 * and year checks, and merges their sums into one entry per organization key. The two lists are
 * then passed to NdflPrintCompare.PrintCompare. The folder path is a static field, so every
 * instance reads whichever path was set last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Reporting.Ndfl2;
using TelnoVik.KZ.Reporting.Rsv2017;

namespace TelnoVik.KZ.COM.NdflComparator
{
	/// <summary>
	/// Класс запуска сверки форм 6-НДФЛ и 2-НДФЛ
	/// </summary>
	public class NdflComparator
	{
		private List<NdflCompareSumms> LNdfl2CompareSumms { get; set; }
		private List<NdflCompareSumms> LNdfl6CompareSumms { get; set; }

		private readonly ManagersCommon _managersCommon;
		private int _year;
		private static string _path;

		public bool FlagOrgAlreadySelectedNdfl6 { get; set; }

		public NdflComparator(ManagersCommon managers)
		{
		    _managersCommon = managers;
		}

        public NdflComparator(ManagersCommon managers, int year, string path)
        {
            _managersCommon = managers;
            _year = year;
            _path = path;
        }

	    /// <summary>
        /// Сверка 6-НДФЛ и 2-НДФЛ
        /// </summary>
		public void StartCompare()
        {
            // Any year from 2021 on stops here with a message, before any file is read.
            if (_year >= 2021)
            {
                MsgBox.ShowInfo("Сверка 6-НДФЛ и 2-НДФЛ для 2021 года, не реализована!");
                return;
            }
            // The lists are created fresh on each call, so a repeated run does not add to the sums
            // of the previous one.
            LNdfl2CompareSumms = new List<NdflCompareSumms>();
            LNdfl6CompareSumms = new List<NdflCompareSumms>();
            using (var progressBar = new Progress(3, "Подготовка", ProgressFlags.Default, "Сверка сумм 2-НДФЛ и 6-НДФЛ"))
            {
                progressBar.Increment();
                // This throws when the folder holds no XML files. The exception is not caught here
                // and leaves StartCompare.
                ReadInfFromFiles();
                // Files may exist and still all fail the form, version or year checks, which
                // leaves both lists empty.
                if (LNdfl2CompareSumms.Count == 0 && LNdfl6CompareSumms.Count == 0)
                {
                    MsgBox.ShowError("Не найдены файлы типов 2 - НДФЛ, 6 - НДФЛ за указанный период. Сверка невозможна!");
                    return;
                }
                progressBar.Increment();

                progressBar.Update("Сверка данных");
                // A false result means there was nothing to compare, and the only effect here is
                // an error message.
                if (!NdflPrintCompare.PrintCompare(_managersCommon, _year, LNdfl2CompareSumms, LNdfl6CompareSumms, FlagOrgAlreadySelectedNdfl6))
                {
                    MsgBox.ShowError("Нет данных для сравнения. Сверка невозможна!");
                }
                progressBar.Increment();
            }
        }

	    public bool ShowComparatorDialog()
	    {
	        // A year of 0 means it is not set yet, so the system month setting supplies the
	        // default year.
	        if (_year == 0)
                _year = _managersCommon.Options.SystemMonth.AbsMonthToDate().Year;

            // The dialog starts from the saved import folder setting, not from _path.
            var vm = new ComparatorNdflDialogVm
	        {
	            Year = _year,
	            PackDirectory = Properties.Settings.Default.ComparatorImportPath
	        };
	        var dialog = new ComparatorNdflDialog(vm);
            dialog.SetActiveWindowAsOwner();
            dialog.ShowDialog();
	        // A cancelled or closed window leaves DialogResult false or null. Only true stores the
	        // choices and saves the folder for the next run.
	        if (dialog.DialogResult ?? false)
	        {
	            Properties.Settings.Default.ComparatorImportPath = vm.PackDirectory;
                Properties.Settings.Default.SaveSettings();
	            _year = vm.Year;
	            _path = vm.PackDirectory;
                return true;
	        }
            return false;
	    }

        /// <summary>
        /// Читаем информацию из выбранного каталога
        /// </summary>
        private void ReadInfFromFiles()
        {
            var dInfo = new DirectoryInfo(_path);
            // All subfolders are searched. The extension test ignores case, so ".XML" files count
            // too.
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

                    // Name tests are case-sensitive substring checks. A name containing "NDFL2"
                    // goes to the 2-NDFL branch first, and names containing "NDFL6.2" are kept out
                    // of the 6-NDFL branch.
                    if (fiFileName.Name.Contains("NDFL2"))
                    {
                        //Работа с файлами типа 2-НДФЛ
                        Ndfl2HelperCompare helperN2 = new Ndfl2HelperCompare(fiFileName.FullName);
                        // The helper's form, version and year checks must all pass; any other file
                        // is skipped without notice.
                        if ((helperN2.IsNdfl2) && (helperN2.isVerAfter_5_06) && ((int)helperN2.Year == _year))
                        {
                            AddNdflCompareSumms(LNdfl2CompareSumms, helperN2);
                        }
                    }
                    else if (fiFileName.Name.Contains("NDFL6") && !fiFileName.Name.Contains("NDFL6.2"))
                    {
                        //Работа с файлами типа 6-НДФЛ
                        Ndfl6HelperCompare helperN6 = new Ndfl6HelperCompare(fiFileName.FullName);
                        if ((helperN6.IsNdfl6) && (helperN6.isVerAfter_5_02) && ((int)helperN6.Year == _year))
                        {
                            AddNdflCompareSumms(LNdfl6CompareSumms, helperN6);
                        }
                    }
                }
            }
        }

        private void AddNdflCompareSumms(List<NdflCompareSumms> ndflCompareSumms, BaseNdflHelperCompare ndflHelper)
        {
            // There is one entry per organization key: a second file with the same key fills the
            // existing entry instead of adding a new one.
            int posFind = ndflCompareSumms.FindIndex(sum => sum.KeyOrganization == ndflHelper.KeyOrganization);
            if (posFind != -1)
            {
                ndflHelper.FillSumCompare(ndflCompareSumms[posFind]);
            }
            else
            {
                // A new entry starts marked as not compared, with an empty rate array and an empty
                // correction list, and is filled by the helper before it is added.
                var compareSum = new NdflCompareSumms
                {
                    AlreadyCompared = false,
                    KeyOrganization = ndflHelper.KeyOrganization,
                    NameOrganization = ndflHelper.NameOrganization,
                    ОбобщПоказ = new global::KZ.Reporting.Ndfl2.ТипОбобщПоказ {СумСтавка = new global::KZ.Reporting.Ndfl2.ТипСумСтавка[] { }},
                    LKeyCorr = new List<KeyCorrInformation>(),
                };
                ndflHelper.FillSumCompare(compareSum);
                ndflCompareSumms.Add(compareSum);
            }
        }
    }
}
