/*
 * Loads people with card data from a file and gives each a Tn by matching them with the accounts
 * of the LS list. ReceiveData checks the path and lets the caller's receiver delegate parse the
 * file into _persons. It then builds a key-to-Tn list from the accounts, reconciles each person's
 * Tn (asking the user on conflicts) and reports totals. Any failure ends in one error box naming
 * the file and a null result. UsePasportSeriesAndNumber and UseBirthDate shape the matching keys,
 * so they must be set before ReceiveData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers 
{
    /// <summary>
    /// The non-generic base supplies GetFio and GetPasportSeriesAndNumber, which GetKzData calls
    /// without qualification.
    /// </summary>
    internal class ImportCardNumberHelper<TPersData> : ImportCardNumberHelper 
        where TPersData : class, IHaveImportPersonData
    {
        public bool UsePasportSeriesAndNumber { get; set; }
        public bool UseBirthDate { get; set; }

        private readonly ManagersCommon _managersCommon;
        private readonly Func<string, List<TPersData>> _receiver;
        private readonly string _filePath;

        public string DateForDelivery { get; set; }

        public ImportCardNumberHelper(ManagersCommon managersCommon, string filePath, Func<string, List<TPersData>> receiver)
        {
            _managersCommon = managersCommon;
            _receiver = receiver;
            _filePath = filePath;
            // Defaults to the date the helper is created; FillTn writes it into every loaded
            // person.
            DateForDelivery = DateTimeHelpers.ToKDateString(DateTime.Now);
        }

        public List<TPersData> ReceiveData()
        {
            // Only a failure's text gets the file path prefix. On failure the error is shown and
            // null is returned, so callers must test for null, not for an empty list.
            var result = ReceiveDataImpl()
                .DecorateFailureString(str => "Не удалось загрузить номера карт из файла:" + Environment.NewLine + "\"" + _filePath + "\"\n\n" + str);
            if (result.IsFailure)
            {
                MsgBox.ShowError(result.Error);
                return null;
            }
            return result.Value;
        }

        private Result<List<TPersData>> ReceiveDataImpl()
        {
            var checkFilePathResult = CheckFileExist();
            if (checkFilePathResult.IsFailure)
            {
                return Result.Fail<List<TPersData>>(checkFilePathResult.Error);
            }
            try
            {
                // _persons is shared state that FillTn and ShowImportDataItogs read later; any
                // exception from the receiver becomes a failure carrying its message.
                _persons = _receiver(_filePath);
            }
            catch(Exception e)
            {
                return Result.Fail<List<TPersData>>(e.Message);
            }
            // A null or empty parse result also fails, so the account scan and the dialogs never
            // run for an empty file.
            if (_persons == null || _persons.Count < 1)
            {
                return Result.Fail<List<TPersData>>("В файле нет данных об открытых счетах");
            }
            var kzData = GetKzData();
            FillTn(kzData);
            ShowImportDataItogs();
            return Result.Ok(_persons);
        }

        private void FillTn(List<ReferenceItem> kzData)
        {
            foreach (var person in _persons)
            {
                person.Date = DateForDelivery;
                var kzTn = DefineTn(kzData, person);
                // File 17 and LS 17 keep 17. File 17 and LS 42 ask the user, and the second button
                // (No, the default) takes 42. File 0 and LS 42 give 42. File 17 with no single LS
                // match gives 0.
                if (person.Tn > 0 && kzTn > 0)
                {
                    if (person.Tn != kzTn)
                    {
                        var fio = person.Fio ?? "";
                        if (UsePasportSeriesAndNumber)
                        {
                            fio += " (паспорт: " + person.PasportSeriesAndNumber + ")";
                        }
                        if (MsgBox.Show(kzTn < 1
                                ? "Для сотрудника " + fio + " не удалось определить ТН в списке ЛС" + Environment.NewLine + "Принять ТН из файла?"
                                : "У сотрудника " + fio + " ТН в файле не совпал с ТН в списке ЛС!" +
                                  $"{Environment.NewLine}ТН в файле:     {person.Tn}" + $"{Environment.NewLine}ТН в списке ЛС: {kzTn}",
                                        buttons: MessageBoxButton.YesNo,
                                        defaultResult: MessageBoxResult.No,
                                        messageBoximage: MessageBoxImage.Exclamation,
                                        buttonCaptions: new[] { "Принять ТН из файла", "Принять ТН из ЛС" }
                                        ) == MessageBoxResult.No)
                        {
                            person.Tn = kzTn;
                        }
                    }
                }
                else
                {
                    person.Tn = kzTn > 0 ? kzTn : 0; //если не нашли tn в КЗ (-1), а в файле есть, то ставим 0
                }
            }
        }

        /// <summary>
        /// Keys compare ignoring case. No match, or several accounts with the same key, both give
        /// -1, so an ambiguous person counts as not found.
        /// </summary>
        private int DefineTn(List<ReferenceItem> kzData, TPersData person)
        {
            var key = MakeKey(person);
            var items = kzData.Where(p => string.Compare(p.Code, key, StringComparison.OrdinalIgnoreCase) == 0).ToList();
            if (items.Count != 1)
            {
                return -1;
            }
            var str = items[0].Value;
            return str.ToInt();
        }

        private void ShowImportDataItogs()
        {
            var recordsInFile = _persons.Count;
            var notDefinedTn = _persons.Count(p => p.Tn < 1);
            var str = $"Из файла {NounAfterNumeral.Noun(recordsInFile, "загружен", "загружены", "загружены")} {recordsInFile} {NounAfterNumeral.Noun(recordsInFile, "сотрудник", "сотрудника", "сотрудников")}.";

            // Any person left with Tn below 1 turns the summary into a warning; otherwise it is an
            // info box. Both show the loaded count.
            if (notDefinedTn != 0)
            {
                str += $"{Environment.NewLine}Не удалось определить ТН для {notDefinedTn} {NounAfterNumeral.Noun(notDefinedTn, "сотрудника", "сотрудников", "сотрудников")}!";
                MsgBox.ShowWarning(str, MessageBoxButton.OK);
            }
            else
            {
                MsgBox.ShowInfo(str, MessageBoxButton.OK);
            }
        }

        private Result CheckFileExist()
        {
            if (string.IsNullOrWhiteSpace(_filePath))
            {
                return Result.Fail("Путь до файла с номерами карт не указан");
            }
            if (!File.Exists(_filePath))
            {
                return Result.Fail("Файл не найден");
            }

            return Result.Ok();
        }

        /// <summary>
        /// Builds one key-Tn item per account, reading each account read-only and without locking.
        /// One Passport object is reused and re-parsed from each account's passport text.
        /// </summary>
        private List<ReferenceItem> GetKzData()
        {
            var passport = new Passport(_managersCommon.References);
            var result = new List<ReferenceItem>();
            var list = GetLsList(_managersCommon.LSList);
            int i = 0;
            using (var progress = new Progress((uint)list.Count, "Получаем ТН...", 0, null))
            {
                foreach (var listElem in list)
                {
                    // When Update returns true, the items gathered so far are returned and the
                    // remaining accounts are not read, so FillTn then matches against a partial
                    // list.
                    if (progress.Update($"Получаем ТН...Обработано ЛС {++i} из {list.Count}"))
                    {
                        return result;
                    }
                    using (var ls = _managersCommon.LSList.ReadLS(listElem.Id, LSReadFlags.OnlyRead | LSReadFlags.WithoutLocking | LSReadFlags.NoErrorForDb))
                    {
                        var fio = GetFio(ls.Kch(0).GetValue(KchNum.Kch02_F).Value, ls.Kch(0).GetValue(KchNum.Kch03_I).Value, ls.Kch(0).GetValue(KchNum.Kch04_O).Value);
                        var pasportInfo = ls.Kch(0).GetValue(KchNum.Kch05_Pasport).Value;
                        passport.StringValue = pasportInfo;
                        var serieAndNumber = GetPasportSeriesAndNumber(passport.Ser, passport.Num);
                        var birthDate = ls.Kch(0).GetValue(KchNum.Kch06_DatRogd).Value;
                        var key = MakeKey(fio, serieAndNumber, birthDate);
                        result.Add(new ReferenceItem(key, listElem.Tn.ToString()));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gives the name alone, or the name followed by "_" and GetDigits of the passport and/or
        /// birth date, depending on the two flags. File rows and accounts both use this method, so
        /// the flags must stay the same for both sides.
        /// </summary>
        private string MakeKey(string fio, string pasportSeriesAndNumber, string birthDate)
        {
            var result = new System.Text.StringBuilder();
            result.Append(fio);
            if (UsePasportSeriesAndNumber)
            {
                result.Append("_");
                result.Append(pasportSeriesAndNumber.GetDigits());
            }
            if (UseBirthDate)
            {
                result.Append("_");
                result.Append(birthDate.GetDigits());
            }
            return result.ToString();
        }

        private string MakeKey(IHaveImportPersonData personData)
        {
            return MakeKey(personData.Fio, personData.PasportSeriesAndNumber, personData.BirthDate);
        }

        /// <summary>
        /// If any accounts are selected, the user may limit the search to them, with Yes as the
        /// default. Otherwise, or on No, every account with read access is used.
        /// </summary>
        private static List<LsListElem> GetLsList(ILsList lsList)
        {
            var allSelectedElems = LsListHelpers.Selected(lsList).ToList();
            if (allSelectedElems.Any() && MsgBox.Show("Искать ТН только среди выделенных ЛС?", "Импорт данных", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, null) == MessageBoxResult.Yes)
            {
                return allSelectedElems;
            }
            return LsListHelpers.WithReadAccess(lsList).ToList();
        }
        private List<TPersData> _persons;
    }

    internal class ImportCardNumberHelper
    {
        /// <summary>
        /// Joins with single spaces, so an empty patronymic leaves a trailing space. Keys compare
        /// exactly apart from case, so a file name matches only in the same form.
        /// </summary>
        public static string GetFio(string f, string i, string o)
        {
            return f + " " + i + " " + o;
        }

        public static string GetPasportSeriesAndNumber(string series, string number)
        {
            return series + number;
        }
    }
}
