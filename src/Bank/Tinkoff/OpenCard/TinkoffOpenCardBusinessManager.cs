/*
 * Builds the account-opening registry for a batch of employees and writes it to disk as XML.
 * GenerateFile opens the target path and serializes the object that GenerateFuf returns.
 * GenerateFuf copies header values from the global and dialog options and maps each person into an
 * employee element. Along the way, AdresFromString and PasportFromString turn stored text into
 * structured address and identity-document objects. GenerateFileName gives the output path under
 * the transfer directory. AllDataValid rejects the batch when any mobile phone is blank.
 */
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

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    /// <summary>
    /// Fixes the shared bank business manager base to this registry's types. GlobalOptions,
    /// DialogOptions, ManagersCommon, EnterpriseId and TransferDirectory, used below, all come from
    /// that base.
    /// </summary>
    public class TinkoffOpenCardBusinessManager : BankBusinessManagerBase<TinkoffOpenCardPersonData, TinkoffOpenCardDialogOptions, TinkoffCommonDialogOptions, References>
    {
        /// <summary>
        /// Chains to the full constructor and passes null for the global options, dialog options
        /// and references.
        /// </summary>
        public TinkoffOpenCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public TinkoffOpenCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, TinkoffCommonDialogOptions globalOptions,
                                              TinkoffOpenCardDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<TinkoffOpenCardPersonData> persons)
        {
            // FileMode.Create truncates any existing file at the path, so a regenerated registry
            // replaces the old content instead of appending to it.
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                // The chosen encoding is written into the XML declaration and used for every
                // character, so Cyrillic element names and values come out in that single-byte
                // code page. Indent only adds line breaks and spacing.
                var xmlWriterSettings = new XmlWriterSettings {Indent = true, Encoding = Encoding.GetEncoding("windows-1251")};
                using (var writer = XmlWriter.Create(fs, xmlWriterSettings))
                {
                    var serializer = new XmlSerializer(typeof(TinkoffOpenCardFuf));
                    // The argument is evaluated first, so the whole registry is built in memory by
                    // GenerateFuf before any element is written.
                    serializer.Serialize(writer, GenerateFuf(persons));
                }
            }
        }

        public TinkoffOpenCardFuf GenerateFuf(IEnumerable<TinkoffOpenCardPersonData> persons)
        {
            // The workplace address is parsed once from the enterprise variable АДРПФ. The same
            // parsed object is converted again for every employee, so all employees get the same
            // workplace address.
            var adressWork = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            adressWork.CodePage = TCodePage.cp1251;
            adressWork.Initial(ManagersCommon.EnterpriseList[EnterpriseId].Var("АДРПФ"), 1);
            // Materialising the sequence once lets the Select and the record count below walk the
            // same data; otherwise a lazy query would be evaluated twice.
            var personsArray = persons as TinkoffOpenCardPersonData[] ?? persons.ToArray();
            // Header values come from GlobalOptions (contract number and date, organization name,
            // ИНН, БИК) and from DialogOptions (guide, registry number, registry date). The
            // residence address falls back to the registration address when parsing AdressFact
            // gives an address whose IsEmpty is true. КоличествоЗаписей is the person count, so
            // three persons give a control count of 3 and three Сотрудник elements.
            return new TinkoffOpenCardFuf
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
                                                    Сотрудник = personsArray.Select(p => new ТипСотрудник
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
                                                                                                 ТабельныйНомер = p.Tn.ToString()
                                                                                             }).ToArray()
                                                },
                           КонтрольныеСуммы = new ТипКонтрольныеСуммыОткрытиеСчетов {КоличествоЗаписей = personsArray.Count()}
                       };
        }

        /// <summary>
        /// Each call creates its own cp1251 parser for one address string and converts the result
        /// to the bank address type, so calls share no parser state.
        /// </summary>
        private БанкТипАдрес AdresFromString(string adres)
        {
            var adressWork = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            adressWork.CodePage = TCodePage.cp1251;
            adressWork.Initial(adres, 0);
            return AdressHelper.GetAdres_1C(adressWork);
        }

        /// <summary>
        /// When the parsed passport is empty, this returns an identity element with no fields set
        /// rather than null.
        /// </summary>
        private БанкТипУдостоверениеЛичности PasportFromString(string value)
        {
            var passport = new Passport(ManagersCommon.References) {StringValue = value};
            if (passport.IsEmpty)
            {
                return new БанкТипУдостоверениеЛичности();
            }
            // The series is kept only when the document type has one and it is not blank; trailing
            // whitespace is trimmed and inner spaces removed, so "45 06 " becomes "4506". The
            // subdivision code follows the same rule but keeps its inner spaces. A null leaves the
            // field unset.
            return new БанкТипУдостоверениеЛичности
                       {
                           ВидДокумента = passport.TypeDocStr,
                           Серия = (passport.HasSer && !string.IsNullOrWhiteSpace(passport.Ser)) ? passport.Ser?.TrimEnd().Replace(" ", string.Empty) : null,
                           Номер = passport.Num.TrimEnd(),
                           ДатаВыдачи = passport.Date.ToTinkoffDateString(),
                           КемВыдан = passport.Kem.TrimEnd(),
                           КодПодразделения = (passport.HasKodPodr && !string.IsNullOrWhiteSpace(passport.KodPodr)) ? passport.KodPodr?.TrimEnd() : null,
                           КодВидаДокумента = passport.TypeDoc.ToString()
                       };
        }

        /// <summary>
        /// For a counter text "7" and guide "g", the result is TransferDirectory followed by a
        /// backslash and ОткрытиеСчетов_№7_g.xml.
        /// </summary>
        public override string GenerateFileName()
        {
            var fileName = $"ОткрытиеСчетов_№{DialogOptions.FileNumberVm.ValueAsString}_{DialogOptions.GuideAsString}.xml";
            return TransferDirectory + "\\" + fileName;
        }

        /// <summary>
        /// Stops at the first person whose mobile phone is null, empty or whitespace, shows a
        /// single error and returns false. An empty sequence returns true.
        /// </summary>
        public override bool AllDataValid(IEnumerable<TinkoffOpenCardPersonData> persons)
        {
            foreach (var person in persons)
            {
                if (string.IsNullOrWhiteSpace(person.MobilePhone))
                {
                    MsgBox.ShowError("Не для всех сотрудников указан мобильный телефон");
                    return false;
                }
            }
            return true;
        }
    }
}
