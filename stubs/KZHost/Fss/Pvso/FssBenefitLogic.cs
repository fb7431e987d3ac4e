// Stand-in for the KZ host's benefits engine logic (TelnoVik.KZ.Fss.Pvso): SEDO data of insured persons from their
// personal account cards and KZ_HOME\FSS\Sedo\InsuredPersons.ini (SNILS, addresses), one SEDO XML file per person,
// and the print of "Сведения о застрахованных лицах" through the host's Excel wrapper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.FSS.ELN.Sedo.Messages;
using usefulLib;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class FssBenefitLogic : IFssBenefitLogic
    {
        public const string InformationPersonsTemplateName = "PvsoInformationPersons.xlt";

        private readonly IKZ _kz;

        public FssBenefitLogic(IKZ kz)
        {
            _kz = kz;
        }

        /// <summary>The file of the persons' SEDO data that the cards do not hold, a section per personnel number.</summary>
        public static string PersonsFile => KzHome.PathOf("FSS", "Sedo", "InsuredPersons.ini");

        public Result<InsuredPersonType> GenerateSedoInsuredPerson(ILSData ls, DateTime fireDate, SedoExportOptions options)
        {
            if (ls == null)
                return Result.Fail<InsuredPersonType>("Нет данных ЛС.");
            options = options ?? new SedoExportOptions();
            var card = ls.Kch(0);
            string Card(KchNum num) => (Convert.ToString(card.GetValue(num).Value) ?? "").Trim();
            var persons = new IniFile(PersonsFile);
            var tn = Convert.ToString(ls.Tn);
            string Extra(string name) => (persons.Get(tn, name, "") ?? "").Trim();

            var errors = new List<string>();
            var warnings = new List<string>();
            var person = new InsuredPersonType
            {
                Surname = Card(KchNum.Surname),
                Name = Card(KchNum.Name),
                Patronymic = NullIfEmpty(Card(KchNum.Patronymic)),
                IdentityDocument = NullIfEmpty(Card(KchNum.Passport)),
                Phone = NullIfEmpty(card.GetStringValue(KchNum.Телефон_регистр)),
                Email = NullIfEmpty(card.GetStringValue(KchNum.Емайл_адрес)),
            };
            if (person.Surname.Length == 0)
                errors.Add("Не указана фамилия.");
            if (person.Name.Length == 0)
                errors.Add("Не указано имя.");
            var birthDate = PvsoFormat.ParseDate(Card(KchNum.Kch06_DatRogd));
            if (birthDate == null)
                errors.Add("Не указана или неверна дата рождения.");
            else
                person.BirthDate = birthDate.Value;

            var snils = Extra("Snils");
            if (snils.Length == 0)
                errors.Add("Не указан СНИЛС.");
            else if (!PvsoFormat.IsSnilsValid(snils))
                errors.Add($"Неверный СНИЛС {snils}.");
            else
                person.Snils = PvsoFormat.FormatSnils(snils);

            if (person.IdentityDocument == null)
                warnings.Add("Не указан документ, удостоверяющий личность.");

            var actual = options.ExportAddress == SedoExportAddress.Actual;
            var address = Extra(actual ? "AdrAct" : "AdrReg");
            if (address.Length == 0)
                warnings.Add(actual ? "Не указан фактический адрес." : "Не указан адрес регистрации.");
            else
            {
                person.Address = new InsuredPersonAddressType { Kind = actual ? "actual" : "registration", Text = address };
                if (options.ExportAddressGuid == SedoExportAddressGuid.Local)
                {
                    var text = Extra(actual ? "AdrActGuid" : "AdrRegGuid");
                    Guid guid;
                    if (Guid.TryParse(text, out guid))
                        person.Address.Guid = guid.ToString();
                    else
                        warnings.Add(text.Length == 0 ? "Не указан GUID адреса." : $"Неверный GUID адреса {text}.");
                }
            }

            if (PvsoFormat.IsSet(fireDate))
                person.DismissalDate = fireDate.Date;

            if (errors.Count > 0)
                return Result.Fail<InsuredPersonType>(string.Join("\n", errors.Concat(warnings)));
            if (warnings.Count > 0)
                return Result.Notification(person, string.Join("\n", warnings));
            return Result.Ok(person);
        }

        public Result<string> ExportSedoInsuredPerson(InsuredPersonWithTn person, int idOrg, string path)
        {
            if (person?.Person == null)
                return Result.Fail<string>("Нет сведений для экспорта.");
            if (string.IsNullOrWhiteSpace(path))
                return Result.Fail<string>("Не указан каталог для экспорта.");
            try
            {
                Directory.CreateDirectory(path);
                var fileName = Path.GetFullPath(Path.Combine(path, $"InsuredPerson_{idOrg}_{person.Tn}.xml"));
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
                using (var writer = XmlWriter.Create(fileName, settings))
                    new XmlSerializer(typeof(InsuredPersonType)).Serialize(writer, person.Person);
                return Result.Ok(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is ArgumentException)
            {
                return Result.Fail<string>(ex.Message, ex);
            }
        }

        public Result PrintPvsoDocumentByPersons(IList<int> tns, int idOrg, FssBenefitKind kind, FssBenefitPrintType printType)
        {
            if (kind != FssBenefitKind.InformationPersons)
                return Result.Fail($"Печать документа {kind} не поддерживается.");
            if (tns == null || tns.Count == 0)
                return Result.Fail("Не выбраны сотрудники для печати.");
            var options = _kz.GetService<IOptions>();
            var lsList = _kz.GetService<ILsList>();
            var references = _kz.GetService<IReferences>();
            IEnterprise enterprise;
            if (!((IDictionary<int, IEnterprise>)references.Enterprises).TryGetValue(idOrg, out enterprise))
                return Result.Fail($"Не найдена организация {idOrg}.");
            var insurer = new PvsoInsurerDataGetter(enterprise, lsList, options, references);

            var warnings = new List<string>();
            var persons = new List<InsuredPersonWithTn>();
            foreach (var tn in tns.Distinct())
            {
                var id = lsList.IdFromTn(tn);
                if (id == PersonId.EmptyId)
                {
                    warnings.Add($"ТН={tn}: ЛС не найден.");
                    continue;
                }
                using (var ls = lsList.ReadLS(id))
                {
                    if (ls == null)
                    {
                        warnings.Add($"ТН={tn}: не удалось прочитать ЛС.");
                        continue;
                    }
                    var generated = GenerateSedoInsuredPerson(ls, DateTime.MinValue, SedoExportOptionsHelper.BuildSedoExportOptions(options));
                    if (generated.IsFailure)
                        warnings.Add($"ТН={tn}: {generated.Error.Replace("\n", "; ")}");
                    else
                        persons.Add(new InsuredPersonWithTn(generated.Value, tn));
                }
            }
            if (persons.Count == 0)
                return Result.Fail(string.Join("\n", warnings));

            var template = Path.Combine(options.GetZplPathForLS(), "FssBenefits", "PrintTemplates", InformationPersonsTemplateName);
            int maxSheets;
            if (printType == FssBenefitPrintType.Single)
                maxSheets = 1;
            else if (!int.TryParse(options.Get("MaxSheets", "печать"), out maxSheets) || maxSheets < 1)
                maxSheets = 200;
            try
            {
                var office = OfficeHelper.CreateOfficeService(options);
                using (var writer = new PvsoBookWriter(office, File.Exists(template) ? template : null, "Сведения о застрахованных лицах", maxSheets))
                {
                    foreach (var item in persons)
                    {
                        var person = item.Person;
                        writer.NextSheet("ТН " + item.Tn, "Сведения о застрахованном лице");
                        writer.Line("Страхователь", insurer.Name);
                        writer.Line("Регистрационный номер", insurer.RegNum);
                        writer.Line("Табельный номер", item.Tn.ToString());
                        writer.Line("Фамилия", person.Surname);
                        writer.Line("Имя", person.Name);
                        writer.Line("Отчество", person.Patronymic);
                        writer.Line("Дата рождения", person.BirthDate.ToString("dd.MM.yyyy"));
                        writer.Line("СНИЛС", person.Snils);
                        writer.Line("Документ, удостоверяющий личность", person.IdentityDocument);
                        writer.Line("Адрес", person.Address?.Text);
                        writer.Line("Телефон", person.Phone);
                        writer.Line("Электронная почта", person.Email);
                    }
                }
            }
            catch (Exception ex)
            {
                return Result.Fail("Ошибка печати сведений о застрахованных лицах: " + ex.Message, ex);
            }
            return warnings.Count > 0 ? Result.Notification(string.Join("\n", warnings)) : Result.Ok();
        }

        private static string NullIfEmpty(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        }
    }
}
