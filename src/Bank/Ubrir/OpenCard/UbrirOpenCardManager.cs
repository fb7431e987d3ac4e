/*
 * Connects the card-issuing table manager, business manager and dialog window. When options load,
 * it fills fresh defaults, picks a file format the common options allow, and keeps
 * CommonDialogOptions.FileType in step with the dialog's choice. ProcessAfterReceivedData then
 * enriches each received person: it splits the passport string, formats dates for the current
 * format, breaks the residence address into separate fields, and builds the citizenship and
 * birthplace XML elements used by the business manager's XML output. Because date strings depend
 * on CommonDialogOptions.FileType, the format must be settled before records are processed.
 */
using System;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using usefulLib;
using System.ComponentModel;
using System.Windows;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    public class UbrirOpenCardManager :
        BankManagerBase<UbrirOpenCardPersonData, UbrirOpenCardTableManager,
            UbrirOpenCardBusinessManager, KeysHelper, UbrirOpenCardDialogOptions,
            UbrirCommonDialogOptions, References>, IProcessAfterReceivedData<UbrirOpenCardPersonData>
    {
        #region Fields

        /// <summary>
        /// Both references read the same tab file keyed by KOD: this one maps to ALFA2 and the next
        /// one to NAME.
        /// </summary>
        private readonly IReference<string, string> _countryCodeRef =
            KZ.Core.References.ConstantReferenceFromTabFile<string>(@"T_GUIDE\COUNTRY.TAB",
                SharedEnums.ReferenceType.Main, "KOD", "ALFA2");

        private readonly IReference<string, string> _countryRef =
            KZ.Core.References.ConstantReferenceFromTabFile<string>(@"T_GUIDE\COUNTRY.TAB",
                SharedEnums.ReferenceType.Main, "KOD", "NAME");

        #endregion

        public UbrirOpenCardManager(UbrirOpenCardTableManager tablManager, UbrirOpenCardBusinessManager busManager)
            : base(tablManager, busManager)
        {
            // Defaults and the format can only be applied after options are loaded, so all setup
            // happens in this handler.
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, EventArgs e)
        {
            // Unless the options came from table data, each load gets today's registry date and a
            // new GUID, which becomes the XML ИдПервичногоДокумента attribute.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.ReestrDate = DateTimeHelpers.ToKDateString(DateTime.Now);
                DialogOptions.GuideAsString = Guid.NewGuid().ToString();
            }

            if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
            {
                // On first use, the format comes from the FormatType setting, converted to an int
                // and mapped by DefineFormat, and the enterprise code is read through the script
                // helper.
                DialogOptions.FileType =
                    UbrirHelper.DefineFormat(
                        StringHelpers.ToInt(
                            BusinessMgr.ManagersCommon.Options.Get("FormatType", BusinessMgr.BankCommon.NastrTableName)));

                CommonDialogOptions.EnterpriseCode = UbrirHelper.GetEnterpriseCodeFromScript(BusinessMgr.ScriptHelper);
            }

            // A stored format that the common options no longer allow is replaced by the
            // configured one, even when options were already initialised.
            if (!CommonDialogOptions.AllowedFormats.ContainsKey(DialogOptions.FileType))
            {
                DialogOptions.FileType =
                        UbrirHelper.DefineFormat(
                            StringHelpers.ToInt(
                                BusinessMgr.ManagersCommon.Options.Get("FormatType", BusinessMgr.BankCommon.NastrTableName)));
            }

            // The common options carry the format used for date formatting, so they are copied now
            // and then kept updated through the handler below.
            CommonDialogOptions.FileType = DialogOptions.FileType;
            DialogOptions.PropertyChanged += DialogOptions_PropertyChanged;
        }

        private void DialogOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FileType")
            {
                // Only FileType changes are mirrored; other dialog properties do not touch the
                // common options.
                CommonDialogOptions.FileType = DialogOptions.FileType;
            }
        }

        public override Window CreateWindow()
        {
            return
                new UbrirOpenCardWindow(new UbrirOpenCardWindowsVm(DialogOptions, CommonDialogOptions, References)
                {
                    WindowTitle = "Выпуск карт",
                });
        }

        /// <summary>
        /// Mutates the received record in place; every derived field is overwritten from Pasport,
        /// Address, BirthDay, CitizenCountryCode, JobExp and BirthPlaceString.
        /// </summary>
        public void ProcessAfterReceivedData(UbrirOpenCardPersonData personData)
        {
            //паспорт
            //выбор данных из паспорта
            var pasp = new Passport(BusinessMgr.ManagersCommon.References) { StringValue = personData.Pasport };

            personData.PassportDoc = pasp.TypeDocStr;
            personData.PassportDocCode = pasp.TypeDoc.ToString();
            personData.PassportSeries = pasp.Ser;
            personData.PassportNumber = pasp.Num;
            personData.PassportIssuedBy = pasp.Kem;
            personData.PassportIssuedByCode = pasp.KodPodr;
            // The date text depends on the current format; an invalid passport end date becomes ""
            // rather than a formatted value.
            personData.PassportBegDate = UbrirHelper.ToUbrirDateString(pasp.Date, CommonDialogOptions.FileType);
            personData.PassportEndDate = pasp.DateEnd.IsValid()
                ? UbrirHelper.ToUbrirDateString(pasp.DateEnd, CommonDialogOptions.FileType)
                : "";

            //код офиса
            personData.GetCard = DialogOptions.OfficeCode;

            //дата рождения
            personData.BirthDayAsString = UbrirHelper.ToUbrirDateString(personData.BirthDay, CommonDialogOptions.FileType);

            //адреса пр и рег приходят в формате 109

            //индекс
            //код страны
            //код региона
            var adr = BusinessMgr.ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            // The residence address is parsed with the same code page and mode as in the XML
            // output, so CSV fields and XML addresses come from identical parsing.
            adr.CodePage = 1;
            adr.Initial(personData.Address, 0);

            // A zero index or region code is written as "" rather than "0"; the same rule applies
            // to the region below.
            personData.AddressPostIndex = adr.GetIndex() != 0 ? adr.GetIndex().ToString() : "";

            var cod = adr.GetCountryCod().ToString();
            string name;
            // The numeric country code is looked up as a string in the ALFA2 reference, so this
            // field holds the two-letter code. An unknown code gives "".
            personData.AddressCountryCode = _countryCodeRef.TryGetValue(cod, out name) ? name : "";

            personData.AddressRegionCode = adr.GetRegionCod() != 0 ? adr.GetRegionCod().ToString() : "";
            // Trailing padding is trimmed from the named parts; house, building and flat are taken
            // as returned.
            personData.AddressDistrict = adr.GetAdres("РАЙОН", "ЗНАЧ").TrimEnd();
            personData.AddressCity = adr.GetAdres("ГОРОД", "ЗНАЧ").TrimEnd();
            personData.AddressLocality = adr.GetAdres("НПУНКТ", "ЗНАЧ").TrimEnd();
            personData.AddressStreet = adr.GetAdres("УЛИЦА", "ЗНАЧ").TrimEnd();
            personData.AddressHouse = adr.GetHouse();
            personData.AddressHouseUnit = adr.GetBuilding();
            personData.AddressApartment = adr.GetFlat();


            XNamespace ns = "http://v8.1c.ru/edi/edi_stnd/109";

            // The element is attached to the record before its children are added; being the same
            // object, the children added below still appear. If nothing is added, an empty
            // МестоРождения is written.
            var xBirthPlace = new XElement(ns + "МестоРождения");//есть иерархия: Страна - регион - район - город
            personData.BirthPlace = xBirthPlace;

            var xNation = new XElement(ns + "Гражданство"); //нацинальность
            string codeCountry;
            // An unknown citizenship code leaves the Гражданство element empty instead of omitting
            // it.
            if (_countryRef.TryGetValue(personData.CitizenCountryCode, out codeCountry))
                xNation.Add(codeCountry);
            personData.Nationality = xNation;

            //дата начала раб деят
            personData.WorkBeginDate = DateTimeHelpers.ToKDate(personData.JobExp); //загружается jobBeginDate -- дата начала трудоуст гражд

            //место рождения пришло в формате
            //место рожд, район рожд, регион рожд, страна рожд

            //будем исходить из того что место рождения в формате, как в 1с
            //"нпункт, район, регион, страна" - название
            //и в названии страны уже начало страны идет
            string[] birthPlaceSplit = personData.BirthPlaceString.Split(',');
            // For "Town, District, Region, Country", the children are Страна Country, Регион
            // Region, Район District and Город Town, in that order; a single "Town" adds only
            // Город, and parts after the fourth are ignored.
            if (birthPlaceSplit.Length > 3 && !string.IsNullOrWhiteSpace(birthPlaceSplit[3]))
                xBirthPlace.Add(new XElement(ns + "Страна", new XElement(ns + "СтранаНазвание", birthPlaceSplit[3].Trim())));

            if (birthPlaceSplit.Length > 2 && !string.IsNullOrWhiteSpace(birthPlaceSplit[2]))
                xBirthPlace.Add(new XElement(ns + "Регион", new XElement(ns + "РегионНазвание", birthPlaceSplit[2].Trim())));

            if (birthPlaceSplit.Length > 1 && !string.IsNullOrWhiteSpace(birthPlaceSplit[1]))
                xBirthPlace.Add(new XElement(ns + "Район", new XElement(ns + "РайонНазвание", birthPlaceSplit[1].Trim())));

            //город
            if (!string.IsNullOrWhiteSpace(birthPlaceSplit[0]))
                xBirthPlace.Add(new XElement(ns + "Город", new XElement(ns + "ГородНазвание", birthPlaceSplit[0].Trim())));
        }
    }

}
