/*
 * Drives the open-card format. When options load it fills defaults and advances the register
 * number, it creates the options window, and it enriches each received PersonData before export.
 * Each record gets the next order number and the organization number, its raw address is split
 * into parts by a parser created through the script service, text parts are upper-cased with Ё
 * replaced by Е, the document code is turned into a document name, and citizenship is marked.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;


namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    /// <summary>
    /// Менеджер обработки формата "Открытие карт"
    /// </summary>
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager,
                                            KeysHelper, DialogOptions, GlobalOptions, GpbReferences>,
                           IProcessAfterReceivedData<PersonData>
    {
        #region Fields
        /// <summary>
        /// Running order counter shared by every record processed by this instance; nothing here
        /// resets it.
        /// </summary>
        private int _orderNumber;
        #endregion

        #region Constructors
        public Manager(TableManager tablManager, BusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }
        #endregion

        #region Private methods

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Only on first use are card and file types set to the first reference entries, which
            // needs both lists to hold at least one item.
            if (DialogOptions.State == BankOptionsState.NotInitialized)
            {
                DialogOptions.SelectedCardType = References.CardTypes[0].Code;
                DialogOptions.SelectedFileType = References.FileTypes[0].Code;
            }

            // Unless the options came from table data, each load resets the date to today and
            // advances the register: 7 becomes 8, and 35 wraps to 1.
            if (CommonDialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.SelectedDate = System.DateTime.Now.ToKDateString();
                DialogOptions.ReestrNumber = NumberGenerator.GetNext(DialogOptions.ReestrNumber);
            }
        }
        #endregion

        /// <summary>
        /// Создание экземпляра WPF-окна, для выбора параметров менеджера
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Window CreateWindow()
        {
            return new Window(new WindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = @"Открытие счетов" });
        }

        #region Implementation of IProcessAfterReceivedData<PersonData>
        /// <summary>
        /// Посследующая обработка данных после их получения из одного из источников
        /// </summary>
        /// <param name="data"></param>
        public void ProcessAfterReceivedData(PersonData data)
        {
            // Pre-increment makes the first record "1", the second "2", and so on.
            data.OrderNumber = (++_orderNumber).ToString();
            
            data.OrganizationNumber = CommonDialogOptions.OrganizationNumber.ToString();
            
            //разультат парсинга получаемой строки адрес
            usefulLib.IAdres adresResult = BusinessMgr.ManagersCommon.ScriptService.CreateScriptObject<usefulLib.IAdres>();
            adresResult.CodePage = usefulLib.TCodePage.UTF8;

            adresResult.Initial(data.Adres, 0);
            data.AdresCountryName = adresResult.GetAdres("ПОЛН_СТРАНА", "ПРОСТО").StringToGpbFormat();
            // The default country is set after conversion, so it is stored as written, not in
            // upper case.
            if (string.IsNullOrEmpty(data.AdresCountryName))//значение по умолчанию
                data.AdresCountryName = "Российская Федерация";
            
            // The postal index comes from GetIndex as a number and is turned into text without the
            // upper-case conversion.
            data.AdresIndex = adresResult.GetIndex().ToString();
            data.AdresRegion = adresResult.GetAdres("РЕГИОН", "ПРОСТО").StringToGpbFormat();
            data.AdresDistrict = adresResult.GetAdres("РАЙОН", "ПРОСТО").StringToGpbFormat();
            data.AdresCity = adresResult.GetAdres("ГОРОД", "ПРОСТО").StringToGpbFormat();
            data.AdresColony = adresResult.GetAdres("НПУНКТ", "ПРОСТО").StringToGpbFormat();

            data.AdresStreet = adresResult.GetAdres("УЛИЦА", "ПРОСТО").StringToGpbFormat();
            data.AdresHouse = adresResult.GetAdres("ДОМ", "ПРОСТО").StringToGpbFormat();
            data.AdresKorpus = adresResult.GetAdres("КОРПУС", "ПРОСТО").StringToGpbFormat();
            data.AdresFlat = adresResult.GetAdres("КВ-РА", "ПРОСТО").StringToGpbFormat();

            string typeDoc;
            // When the document code is not in the reference, DocType is left as it was; when it
            // is found but maps to null, DocType becomes null.
            if (BusinessMgr.ManagersCommon.References.TypeDocs.TryGetValue(data.DocCode, out typeDoc))
                data.DocType = typeDoc != null ? typeDoc.StringToGpbFormat() : null;

            // Citizenship country code 643 or 0 gives "РФ"; any other code gives an empty string.
            data.CitizenType = (data.CitizenCountryCode == 643 || data.CitizenCountryCode == 0) ? "РФ" : "";
        }
        #endregion
    }
}
