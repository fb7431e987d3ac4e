/*
 * Turns a list of employee records into a Tinkoff account-opening XML file. GenerateFile opens the
 * target path, sets up an indented windows-1251 XmlWriter and serializes the object GenerateFuf
 * builds. GenerateFuf takes contract and organization fields from GlobalOptions, register number,
 * date and GUID from DialogOptions, and builds one ТипСотрудник per person, parsing stored address
 * and passport strings through script objects from ManagersCommon. AllDataValid is a separate
 * check that stops at the first person missing a phone, e-mail, BIK or account.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using usefulLib;
using References = TelnoVik.KZ.COM.Bank.Common.References;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Менеджер бизнес-логики выгрузки справочника сотрудников в банк Тинькофф
    /// </summary>
    public class TinkoffOpenCardSpecBusinessManager : BankBusinessManagerBase<TinkoffOpenCardSpecPersonData, TinkoffOpenCardSpecDialogOptions, TinkoffCommonDialogOptions, References>
    {
        /// <summary>
        /// Passes null for shared options, dialog options and references; GenerateFuf and
        /// GenerateFileName dereference GlobalOptions and DialogOptions, so these must be set
        /// before either is called.
        /// </summary>
        public TinkoffOpenCardSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public TinkoffOpenCardSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, TinkoffCommonDialogOptions globalOptions,
                                                  TinkoffOpenCardSpecDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        #region Overrides of BankBusinessManagerBase<TinkoffOpenCardSpecPersonData,TinkoffOpenCardSpecDialogOptions,TinkoffCommonDialogOptions,References>

        /// <summary>
        ///     Сгенерировать файл выгрузки
        /// </summary>
        public override void GenerateFile(string path, IEnumerable<TinkoffOpenCardSpecPersonData> persons)
        {
            // FileMode.Create truncates an existing file, so exporting to the same path again
            // replaces the earlier register.
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                // The encoding here sets both the bytes written and the encoding named in the XML
                // declaration.
                using (
                    var xmlWriter = XmlWriter.Create(fs,
                                                     new XmlWriterSettings
                                                         {
                                                             Indent = true,
                                                             Encoding = Encoding.GetEncoding(1251)
                                                         }))
                {
                    XmlSerializer xfser = new XmlSerializer(typeof(TinkoffOpenCardSpecFuf));
                    // Serializing inside both using blocks lets disposal of the writer flush its
                    // buffer before the file stream closes.
                    xfser.Serialize(xmlWriter, GenerateFuf(persons));
                }
            }
        }

        /// <summary>
        /// Public and file-free, so the object can be built and inspected without touching disk.
        /// </summary>
        public TinkoffOpenCardSpecFuf GenerateFuf(IEnumerable<TinkoffOpenCardSpecPersonData> persons)
        {
            // One address object holds the work address, read once from the enterprise variable
            // АДРПФ with Initial mode 1, and is shared by every employee; personal addresses go
            // through AdresFromString with mode 0.
            var adressWork = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            adressWork.CodePage = TCodePage.cp1251;
            adressWork.Initial(ManagersCommon.EnterpriseList[EnterpriseId].Var("АДРПФ"), 1);

            // Materialized once so the Select and the Count below do not enumerate a lazy sequence
            // twice; an array is reused as is.
            var personDatas = persons as TinkoffOpenCardSpecPersonData[] ?? persons.ToArray();
            // Нпп comes from the row order; the residence address falls back to the registration
            // address when the parsed fact address IsEmpty, so a person with an empty AdressFact
            // gets the same address twice. КоличествоЗаписей equals the number of Сотрудник
            // elements, e.g. three persons give 3.
            return new TinkoffOpenCardSpecFuf
            {
                НомерДоговора = GlobalOptions.СontractNumber,
                ДатаДоговора = GlobalOptions.ContractDate,
                НаименованиеОрганизации = GlobalOptions.OrganizationName,
                ИНН = GlobalOptions.OrganizationInn,
                БИК = GlobalOptions.OrganizationBik,
                ИдПервичногоДокумента = DialogOptions.GuideAsString,
                НомерРеестра = DialogOptions.FileNumberVm.Value,
                ДатаРеестра = DialogOptions.ReestrDate,
                ОткрытиеСчетов = new ТипОткрытиеСчетов
                {
                    Сотрудник = personDatas.Select(p => new ТипСотрудник
                        {
                            Нпп = p.Npp,
                            Фамилия = p.Surname,
                            Имя = p.Name,
                            Отчество = p.Patronymic,
                            УдостоверениеЛичности = PasportFromString(p.Pasport),
                            ДатаРождения = p.BirthDay,
                            Пол = p.Sex,
                            АдресМестаРаботы = AdressHelper.GetAdres_1C(adressWork),
                            Должность = p.Dolgnost,
                            МестоРождения = new БанкТипМестоРождения(p.BirthPlaceCountry, p.BirthPlaceRegion, p.BirthPlaceDistrict, p.BirthPlaceCity),
                            АдресПрописки = AdresFromString(p.AdressRegistration),
                            АдресПроживания = AdresFromString(p.AdressFact).IsEmpty ? AdresFromString(p.AdressRegistration) : AdresFromString(p.AdressFact),
                            ЭмбоссированныйТекст = new БанкТипЭмбоссированныйТекст(p.FioLat, p.isMan),
                            КодВалюты = p.CurrencyCode,
                            Резидент = p.Resident,
                            Гражданство = p.Citizen,
                            МобильныйТелефон = p.MobilePhone,
                            ИнтернетАдрес = p.Email,
                            ТабельныйНомер = p.Tn.ToString(),
                            БИКБанка = p.DestinationBankBik,
                            ЛицевойСчет = p.DestinationBankAccount
                        }).ToArray()
                },
                КонтрольныеСуммы = new ТипКонтрольныеСуммыОткрытиеСчетов
                {
                    КоличествоЗаписей = personDatas.Count()
                }
            };
        }

        /// <summary>
        /// Each call creates its own script object, so parsing one address leaves no state in the
        /// next or in the work-address object.
        /// </summary>
        private БанкТипАдрес AdresFromString(string adres)
        {
            var adresWork = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            adresWork.CodePage = TCodePage.cp1251;
            adresWork.Initial(adres, 0);
            return AdressHelper.GetAdres_1C(adresWork);
        }

        /// <summary>
        /// Parses the stored passport string through Passport with the common references and maps
        /// it onto the XML identity-document type.
        /// </summary>
        private БанкТипУдостоверениеЛичности PasportFromString(string value)
        {
            var p = new Passport(ManagersCommon.References) {StringValue = value};

            if (p.IsEmpty)
            {
                return new БанкТипУдостоверениеЛичности(); //Невозможно отдать null, т.к. в xsd расписано, что атрибут обязательный
            }

            // Series has all spaces removed, e.g. "45 06 " becomes "4506"; series and department
            // code become null, and so are left out of the XML, when absent or blank; number and
            // issuer only lose trailing spaces; the issue date is formatted by TinkoffHelper.
            return new БанкТипУдостоверениеЛичности
            {
                ВидДокумента = p.TypeDocStr,
                Серия = p.HasSer && !string.IsNullOrWhiteSpace(p.Ser) ? p.Ser.TrimEnd().Replace(" ", string.Empty) : null,
                Номер = p.Num.TrimEnd(),
                ДатаВыдачи = TinkoffHelper.ToTinkoffDateString(p.Date),
                КемВыдан = p.Kem.TrimEnd(),
                КодПодразделения = p.HasKodPodr && !string.IsNullOrWhiteSpace(p.KodPodr) ? p.KodPodr.TrimEnd() : null,
                КодВидаДокумента = p.TypeDoc.ToString()
            };
        }

        /// <summary>
        ///     Сгенерировать имя файла выгрузки (полный путь)
        /// </summary>
        /// <returns></returns>
        public override string GenerateFileName()
        {
            // Name combines the register number text and the GUID, so two runs with the same
            // number still get different files unless the GUID is reused.
            string title = "ОткрытиеСчетовДляЗачисленийВДругиеБанки_№" + DialogOptions.FileNumberVm.ValueAsString + "_" +
                           DialogOptions.GuideAsString +
                           ".xml";

            // Joined with a literal backslash, so a TransferDirectory ending in a separator yields
            // a doubled one.
            return TransferDirectory + "\\" + title;
        }

        /// <summary>
        /// Checks persons in order and fields in the order phone, e-mail, BIK, account; the first
        /// gap shows one message and returns false, so later gaps surface only on the next attempt.
        /// An empty list passes.
        /// </summary>
        public override bool AllDataValid(IEnumerable<TinkoffOpenCardSpecPersonData> persons)
        {
            foreach (TinkoffOpenCardSpecPersonData person in persons)
            {
                // The serializer stores blank values as null, and IsNullOrWhiteSpace catches both
                // null and blank.
                if (string.IsNullOrWhiteSpace(person.MobilePhone))
                {
                    MsgBox.ShowError("Не для всех сотрудников указан \"мобильный телефон\"");
                    return false;
                }
                if (string.IsNullOrWhiteSpace(person.Email))
                {
                    MsgBox.ShowError("Не для всех сотрудников указан \"адрес эл. почты\"");
                    return false;
                }
                if (string.IsNullOrWhiteSpace(person.DestinationBankBik))
                {
                    MsgBox.ShowError("Не для всех сотрудников указан \"БИК\"");
                    return false;
                }
                if (string.IsNullOrWhiteSpace(person.DestinationBankAccount))
                {
                    MsgBox.ShowError("Не для всех сотрудников указан \"Номер счета\"");
                    return false;
                }
            }
           

            return true;
        }

        #endregion
    }
}
