/*
 * Supplies the card-import data for the bank manager base class, choosing the route by the
 * selected file type. A dbf file is loaded straight into the shared table and no list is returned.
 * Any other type goes through ImportCardNumberHelper, which gets LoadData as its reader, the
 * delivery date derived from AbsMonth and the passport-check flag from the dialog options.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    public class UbrirImportCardBusinessManager : BankBusinessManagerBase<UbrirImportCardPersonData, UbrirImportCardDialogOptions, UbrirCommonDialogOptions, References>
    {
        public UbrirImportCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public UbrirImportCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, UbrirCommonDialogOptions globalOptions, UbrirImportCardDialogOptions dialogOptions, References vtbReferences) : base(bankCommon, managersCommon, globalOptions, dialogOptions, vtbReferences)
        {
        }

        public override List<UbrirImportCardPersonData> ImportData()
        {
            if (DialogOptions.SelectedFileType == FileType.Dbf)
            {
                // Rebuilds the shared table from the dbf file and saves it, so the caller gets
                // null because the rows already sit in the table.
                BankCommon.Table.Reform_From_Dbf(DialogOptions.FilePath, 1);
                BankCommon.Table.Rewrite();
                return null;
            }
            return new ImportCardNumberHelper<UbrirImportCardPersonData>(ManagersCommon, DialogOptions.FilePath, LoadData)
            {
                DateForDelivery = DialogOptions.AbsMonth.AbsMonthToDate().ToKDateString(),
                UsePasportSeriesAndNumber = DialogOptions.ChbCheckPasportIsChecked
            }
            .ReceiveData();

        }


        private List<UbrirImportCardPersonData> LoadData(string path)
        {
            var result = Fuf_1C_GetOpenAccountResult(path, "http://v8.1c.ru/edi/edi_stnd/109");

            // A failed parse yields null instead of throwing; on success each entry is converted
            // by the explicit operator on UbrirImportCardPersonData.
            if (!result.IsSuccess) return null;

            return result.Value.Select(person => (UbrirImportCardPersonData)person).ToList();
        }
    }
}
