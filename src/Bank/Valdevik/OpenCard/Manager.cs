/*
 * Drives the account-opening dialog and enriches each employee record before it is written. When
 * options load, missing global options are read from the old-format file together with the
 * encoding setting, and uninitialized dialog options take the first card and file types and the
 * references' current format. The references are then refilled for the chosen format, and any
 * later change of SelectedFormatType refills them again. ProcessAfterReceivedData fills the card
 * type, document type, parsed address parts and a shortened mobile number on each PersonData,
 * using the reference lists held by the business manager.
 */
using System;
using System.ComponentModel;
using System.Linq;
using usefulLib;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Valdevik.Forms;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.COM.Bank.Valdevik.OpenCard
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, ValdevikReferences>, IProcessAfterReceivedData<PersonData>
    {
        public Manager(TableManager tablManager, BusinessManager busManager) : base(tablManager, busManager)
        {
            base.OptionsLoaded += Manager_OptionsLoaded;
            // Each format change is pushed to References, which then rebuild their lists for that
            // format.
            base.DialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
        }

        private void DialogOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFormatType")
            {
                var newFormatType = DialogOptions.SelectedFormatType.ToEnum(FormatType.NotDefined);
                References.SelectedFormatType = newFormatType;
                References.ReFillReferences(true);
            }
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            #region Проверка CommonDialogOptions
            if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
            {
                CommonDialogOptions = GlobalOptions.LoadFromFileOldFormat();
                // The Windows encoding flag is on only when the stored encoding setting equals 1.
                CommonDialogOptions.WinEncoding = BusinessMgr.ManagersCommon.Options.Get("encoding", BusinessMgr.BankCommon.NastrTableName).ToInt() == 1;
                // The business manager receives the same options object, so its file encoding and
                // organization number follow these values.
                BusinessMgr.GlobalOptions = CommonDialogOptions;
            }
            #endregion

            #region Проверка LocalDialogOptions
            if (DialogOptions.State == BankOptionsState.NotInitialized)
            {
                // Indexing with [0] requires the card and file type lists to be non-empty when
                // options load.
                DialogOptions.SelectedCardType = References.CardTypes[0].Code;
                DialogOptions.SelectedFileType = References.FileTypes[0].Code;
                DialogOptions.SelectedFormatType = (int)References.SelectedFormatType;
            }
            DialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
            #endregion

            References.SelectedFormatType = DialogOptions.SelectedFormatType.ToEnum(FormatType.NotDefined);
            // On load the refill is called with false, while a format change passes true.
            References.ReFillReferences(false);
        }

        public override System.Windows.Window CreateWindow()
        {
            var winVm = new OpenCardVm(CommonDialogOptions, DialogOptions, References) { WindowTitle = "Открытие счетов" };
            return new Window(winVm);
        }

        public void ProcessAfterReceivedData(PersonData data)
        {
            data.CardType = DialogOptions.SelectedCardType;
            // In the Old format a citizen type of Н is written as Б; other values pass through
            // unchanged.
            if (DialogOptions.SelectedFormatType.ToEnum(FormatType.NotDefined) == FormatType.Old && data.CitizenType == "Н")
            {
                data.CitizenType = "Б";
            }

            var selectedDoc = BusinessMgr.References.DocType.FirstOrDefault(p => string.Compare(p.Code, data.DocCode, StringComparison.InvariantCultureIgnoreCase) == 0);
            // The code is matched case-insensitively, and an unknown code yields an empty DocType.
            data.DocType = selectedDoc != null ? selectedDoc.Value : "";
            if (data.DocCode == "21")    // Отправляем серию паспорта только у паспорта гражданина России
                data.DocSeries = data.DocSeries.GetDigits();
            var adrObj = BusinessMgr.ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            // The script object is set to the Windows code page before Initial parses the raw
            // address string.
            adrObj.CodePage = TCodePage.cpWin;
            adrObj.Initial(data.Adres, 0);
            data.AdresRegion = adrObj.GetRegionCod();
            data.AdresDistrict = adrObj.GetAdres("РАЙОН", "ЗНАЧ").ToUpperInvariant();
            data.AdresCity = adrObj.GetAdres("ГОРОД", "ЗНАЧ").ToUpperInvariant();
            // Each part is read by element name with ЗНАЧ; the settlement and street types are
            // resolved separately through the reference lists.
            data.ColonyName = adrObj.GetAdres("НПУНКТ", "ЗНАЧ").ToUpperInvariant();
            DefineColonyType(data, adrObj);
            data.AdresStreetName = adrObj.GetAdres("УЛИЦА", "ЗНАЧ").ToUpperInvariant();
            DefineStreetType(data, adrObj);
            data.AdresHouse = adrObj.GetHouse();
            data.AdresKorpus = adrObj.GetAdres("КОРПУС", "ЗНАЧ").ToUpperInvariant();
            data.AdresFlat = adrObj.GetFlat();
            // A number starting with 8 and longer than 10 digits keeps the 10 digits after the 8,
            // e.g. 89161234567 becomes 9161234567; shorter numbers stay as they are.
            if (data.MobilePhone.StartsWith("8") && data.MobilePhone.Length > 10)
            {
                data.MobilePhone = data.MobilePhone.Substring(1, 10);
            }
        }

        private void DefineStreetType(PersonData data, IAdres adres)
        {
            var selectedStreetType = BusinessMgr.References.StreetType.FirstOrDefault(p => string.Compare(p.Code, adres.GetAdres("УЛИЦА", "ТИП"), StringComparison.InvariantCultureIgnoreCase) == 0);
            // When the type is not in the reference list, AdresStreetType keeps its previous
            // value.
            if (selectedStreetType != null)
            {
                data.AdresStreetType = selectedStreetType.Value;
            }
        }

        private void DefineColonyType(PersonData data, IAdres adres)
        {
            var colonyType = BusinessMgr.References.ColonyType.FirstOrDefault(p => string.Compare(p.Code, adres.GetAdres("НПУНКТ", "ТИП"), StringComparison.InvariantCultureIgnoreCase) == 0);
            if (colonyType != null)
            {
                data.ColonyType = colonyType.Value;
            }
        }
    }
}
