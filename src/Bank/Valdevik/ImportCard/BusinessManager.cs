/*
 * Imports employees' card numbers from a caret-separated text file and attaches a personnel number
 * (ТН) to each row. ImportData calls LoadData, which checks the path, skips the preamble,
 * validates the dashed header and turns each 31-field row into a PersonData.
 * ProcessAfterImportData then builds lookup keys for every readable personal account through
 * GetKzData and copies the ТН onto rows with exactly one match. Both key builders produce an
 * upper-cased full name, with passport digits appended only when the passport checkbox is set, so
 * they must stay in step. A summary message reports how many rows still lack a ТН.
 */
using System;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.Bank.Valdevik.ImportCard
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, ValdevikReferences>
    {
        /// <summary>
        /// Read from GlobalOptions on every access and used by the StreamReader in LoadData.
        /// </summary>
        public Encoding Encoding => GlobalOptions.FileEncoding;

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references) : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override List<PersonData> ImportData()
        {
            List<PersonData> persons;
            if (LoadData(DialogOptions.FilePath, out persons))
            {
                ProcessAfterImportData(persons);
                return persons;
            }
            // Any false result from LoadData ends here, including a bad header or a stopped
            // progress bar, and the caller receives null instead of a list.
            MsgBox.ShowWarning("Не удалось загрузить номера карт из файла:" + Environment.NewLine + DialogOptions.FilePath, MessageBoxButton.OK, MessageBoxResult.None);
            return null;
        }

        private void ProcessAfterImportData(List<PersonData> persons)
        {
            var kzData = GetKzData();
            foreach (var ps in persons)
            {
                // Every row gets the same date, taken from the month chosen in the dialog.
                ps.Date = DateTimeHelpers.AbsMonthToDate(DialogOptions.AbsMonth).ToKDateString();
                var key = ps.Fio;
                if (DialogOptions.ChbCheckPasportIsChecked)
                {
                    // The passport digits narrow the match to name plus passport; GetKzData
                    // appends digits under the same flag, or no row would match.
                    key += ps.PasportSeriesAndNumber;
                }
                var comparMas = kzData.Where(p => p.Code == key).ToList();
                // Zero matches, or several accounts sharing one key, leave Tn untouched, so
                // namesakes are not resolved here.
                if (comparMas.Count == 1)
                    ps.Tn = comparMas[0].Value.ToInt();
            }
            var personCount = persons.Count();
            // Rows whose Tn is still below 1 count as unresolved in the summary.
            var personWithOutTn = persons.Count(p => p.Tn < 1);
            ShowImportDataItogs(personCount, personWithOutTn);
        }

        private static void ShowImportDataItogs(int personCount, int personWithOutTn)
        {
            // Noun receives three word forms so each phrase agrees with its count; with 5 rows and
            // 2 unresolved, a second line about 2 employees is appended and the whole text is
            // shown as a warning instead of info.
            var message = string.Format("Из файла {0} {1} {2}.",
                                        NounAfterNumeral.Noun(personCount, "загружен", "загружены", "загружены"), personCount,
                                        NounAfterNumeral.Noun(personCount, "сотрудник", "сотрудника", "сотрудников"));
            if (personWithOutTn == 0)
            {
                MsgBox.ShowInfo(message, MessageBoxButton.OK, MessageBoxResult.None);
                return;
            }
            message += string.Format("{0}Не удалось определить ТН для {1} {2}!",
                                        Environment.NewLine, personWithOutTn,
                                        NounAfterNumeral.Noun(personWithOutTn, "сотрудника", "сотрудников", "сотрудников"));
            MsgBox.ShowWarning(message, MessageBoxButton.OK, MessageBoxResult.None);
        }

        private List<ReferenceItem> GetKzData()
        {
            var psp = new Passport(ManagersCommon.References);
            var kzData = new List<ReferenceItem>();
            using (var progress = new Progress((uint)ManagersCommon.LSList.Full.Count, "Получаем ТН...", ProgressFlags.None))
            {
                foreach (var el in ManagersCommon.LSList.WithReadAccess())
                {
                    // When Increment returns true, the keys gathered so far are returned, and file
                    // rows for the skipped accounts find no match.
                    if (progress.Increment())
                        return kzData;
                    using (var ls = ManagersCommon.LSList.ReadLS(el.Id, LSReadFlags.ikReadHierarchy | LSReadFlags.ikReadAccess))
                    {
                        // The key is surname, name and patronymic joined by single spaces and
                        // upper-cased, the same shape LoadData builds from fields 1 to 3 of a file
                        // row.
                        string key = (ls.Kch(0).GetValue(KchNum.Surname).Value + " " + ls.Kch(0).GetValue(KchNum.Name).Value + " " + ls.Kch(0).GetValue(KchNum.Patronymic).Value).ToUpperInvariant();
                        if (DialogOptions.ChbCheckPasportIsChecked)
                        {
                            psp.StringValue = ls.Kch(0).GetValue(KchNum.Passport).Value;
                            // Only the digits of series plus number are kept, to match the
                            // digit-only string taken from file fields 10 and 11.
                            key += (psp.Ser + psp.Num).GetDigits();
                        }
                        // The ТН is kept as text in Value and parsed back with ToInt when a unique
                        // match is found.
                        kzData.Add(new ReferenceItem(key, el.Tn.ToString()));
                    }
                }
            }
            return kzData;
        }

        private bool LoadData(string path, out List<PersonData> persons)
        {
            // The out list is created first so it is assigned on every return path; on a false
            // return the caller does not use it.
            persons = new List<PersonData>();
            if (string.IsNullOrWhiteSpace(path))
            {
                MsgBox.ShowError("Путь до файла с номерами карт не указан.");
                return false;
            }
            if (!File.Exists(path))
            {
                MsgBox.ShowError("Не найден файл \"" + path + " \"");
                return false;
            }
            int countLine;
            using (var progress = new Progress(GetCountLines(path), "Обрабатываем файл...", ProgressFlags.None))
            {
                using (var stream = new StreamReader(path, Encoding))
                {
                    countLine = 0;
                    while (++countLine < 4 && !stream.EndOfStream)
                        stream.ReadLine();
                    var head = stream.ReadLine();
                    if (head != null)
                    {
                        var modelStr = head.Length >= 12 ? head.Substring(0, 12) : head;
                        // The header must begin with 12 dashes; a shorter or different line
                        // rejects the whole file without loading any row.
                        if (string.IsNullOrWhiteSpace(modelStr) || string.Compare(modelStr, new string('-', 12), StringComparison.Ordinal) != 0)
                            return false;
                        while (!stream.EndOfStream)
                        {
                            // When Increment returns true, loading stops and the rows read so far
                            // are dropped by returning false.
                            if (progress.Increment())
                                return false;
                            var line = stream.ReadLine();
                            countLine++;
                            // Only rows with exactly 30 carets, that is 31 fields, are data; any
                            // other line is skipped silently.
                            if (line == null || line.Count(c => c.ToString() == "^") != 30)
                                continue;
                            var mas = line.Split('^');
                            // Upper-casing makes the name comparable with the keys from GetKzData.
                            var fio = (mas[1] + " " + mas[2] + " " + mas[3]).ToUpperInvariant();
                            // A name with characters outside the Cyrillic range prompts the user;
                            // answering No keeps this row and continues with the next.
                            if (IsBadEncoding(fio))
                            {
                                // The prompt names DOS when the Windows encoding option is on and
                                // windows-1251 otherwise.
                                string encodingName = GlobalOptions.WinEncoding ? "DOS" : "windows-1251";
                                if (MsgBox.ShowYesNoWarning($"Скорей всего, файл \"{path}\" имеет кодировку \"{encodingName}\"{Environment.NewLine}" +
                                                            $"Проблемная строка №{countLine}, " +
                                                            $"значение:\"{fio}\"{Environment.NewLine}{Environment.NewLine}Прервать загрузку?")
                                     == MessageBoxResult.Yes)
                                    return false;
                            }
                            var pasportSeriesAndNumber = (mas[10] + mas[11]).GetDigits();
                            // Field 29 is taken as the card number without trimming.
                            var cardNumber = mas[29];
                            persons.Add(new PersonData { CardNumber = cardNumber, Fio = fio, PasportSeriesAndNumber = pasportSeriesAndNumber });
                        }
                    }
                }
            }
            // A file with a valid header but no qualifying rows ends here with a warning, as does
            // a file too short to contain a header line.
            if (persons.Count >= 1)
                return true;
            MsgBox.ShowWarning("В файле \"" + DialogOptions.FilePath + " \" данные с номерами счетов не обнаружены");
            return false;
        }

        private bool IsBadEncoding(string fio)
        {
            char[] NoCheckedSims = { 'Ё', '-' };
            // Spaces are removed and Ё and '-' are allowed; any other character outside 'А'..'я'
            // marks the name as misread, so digits or Latin letters trip it, e.g. IVANOV returns
            // true.
            return fio.Replace(" ", "").ToCharArray().Any(c => !NoCheckedSims.Contains(c) && (c < 'А' || c > 'я'));
        }

        private uint GetCountLines(string path)
        {
            return FileHelper.GetCountLines(path);
        }
    }
}
