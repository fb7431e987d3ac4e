/*
 * Imports card numbers for the Tinkoff dialog. ImportData hands ImportCardNumberHelper the chosen
 * file path, a delivery date built from the selected month and the passport-check flag. The helper
 * calls back into GetFileData to parse the file, which uses the inherited
 * Fuf_1C_GetOpenAccountResult and converts its records to TinkoffImportCardPersonData.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class TinkoffImportCardBusinessManager : BankBusinessManagerBase<TinkoffImportCardPersonData, TinkoffImportCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffImportCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public TinkoffImportCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, TinkoffCommonDialogOptions globalOptions, TinkoffImportCardDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override List<TinkoffImportCardPersonData> ImportData()
        {
            // DateForDelivery is the selected absolute month turned into a date by AbsMonthToDate
            // and then into a K date string.
            var importFunc = new ImportCardNumberHelper<TinkoffImportCardPersonData>(ManagersCommon, DialogOptions.FilePath, GetFileData)
            {
                DateForDelivery = DateTimeHelpers.ToKDateString(DateTimeHelpers.AbsMonthToDate(DialogOptions.AbsMonth)),
                UsePasportSeriesAndNumber = DialogOptions.ChbCheckPasportIsChecked
            }.ReceiveData();

            return importFunc;
        }

        private List<TinkoffImportCardPersonData> GetFileData(string path)
        {
            var fufOpenAccountResult = Fuf_1C_GetOpenAccountResult(path);
            // A failed parse returns null instead of a list, and the helper receives that null.
            if (!fufOpenAccountResult.IsSuccess)
                return null;

            // Each record goes through the explicit conversion operator of
            // TinkoffImportCardPersonData, which leaves Npp and the separate name parts unset.
            return fufOpenAccountResult.Value.Select(person => (TinkoffImportCardPersonData) person).ToList();
        }
    }
}
