/*
 * Imports bank card numbers from a semicolon-separated text file. ImportData hands LoadData to
 * ImportCardNumberHelper as a callback, along with a delivery date built from
 * DialogOptions.AbsMonth and the passport-matching flag. LoadData parses each line into a
 * PersonData with its tab number, card number, upper-cased full name and passport digits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, VtbReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null) { }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, VtbReferences vtbReferences)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, vtbReferences) { }

        /// <summary>
        /// Resolved from DialogOptions.EncodingName on every access. That name defaults to
        /// windows-1251.
        /// </summary>
        public Encoding Encoding => System.Text.Encoding.GetEncoding(DialogOptions.EncodingName);

        public override List<PersonData> ImportData()
        {
            // The helper receives the file path and LoadData and decides when to call the loader.
            return new ImportCardNumberHelper<PersonData>(ManagersCommon, DialogOptions.FilePath, LoadData)
            {
                DateForDelivery = DateTimeHelpers.AbsMonthToDate(DialogOptions.AbsMonth).ToKDateString(),
                UsePasportSeriesAndNumber = DialogOptions.ChbCheckPasportIsChecked,
            }.ReceiveData();
        }


        private List<PersonData> LoadData(string path)
        {
            var mas = new List<PersonData>();
            // The progress total is the file's line count, and Increment is called once per line
            // read.
            using (var progress = new Progress(FileHelper.GetCountLines(path), "Обрабатываем файл..."))
            {
                using (var sr = new StreamReader(path, Encoding))
                {
                    while (!sr.EndOfStream)
                    {
                        // When Increment returns true, reading stops and the rows parsed so far
                        // are returned.
                        if (progress.Increment())
                            break;

                        var s = sr.ReadLine();
                        // Only lines with at least 13 semicolons, meaning 14 or more fields, are
                        // parsed. Shorter lines such as headers or blanks are skipped without
                        // error, which keeps the fixed indexes up to 7 in range.
                        if (s != null && s.Count(c => c.ToString() == ";") >= 13)
                        {
                            var row = s.Split(';');
                            // Fields 5, 6 and 7 are joined with single spaces and upper-cased with
                            // invariant rules, so names compare independently of the user's
                            // culture.
                            var fio = (row[5] + " " + row[6] + " " + row[7]).ToUpperInvariant();
                            var pasportSeriesAndNumber = row[2].GetDigits();
                            var cardNumber = row[3];
                            var tn = row[0].ToInt();
                            mas.Add(new PersonData {Tn = tn, CardNumber = cardNumber, Fio = fio, PasportSeriesAndNumber = pasportSeriesAndNumber});
                        }
                    }
                }
            }

            return mas;
        }
    }
}
