/*
 * Builds a Tinkoff salary-transfer registry file from the selected person records. GenerateFile
 * maps each record to a TransferSummPerson and hands the list to TransferSummFufGenerator, which
 * writes the file. Contract and organization data come from the common options, and the registry
 * date, number and GUID come from the dialog options. GenerateFileName builds the name from the
 * same registry number and GUID, so the name and the contents match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummBusinessManager : BankBusinessManagerBase<TinkoffTransferSummPersonData, TinkoffTransferSummDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public TinkoffTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, TinkoffCommonDialogOptions globalOptions,
                                            TinkoffTransferSummDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<TinkoffTransferSummPersonData> persons)
        {
            // An input that is already a list is reused as is, so it is not enumerated a second
            // time; an empty input makes First throw InvalidOperationException.
            var personsList = persons as IList<TinkoffTransferSummPersonData> ?? persons.ToList();
            // Only the first record decides whether penalty data is used. A later record without
            // IHavePenaltyInfo gets a zero penalty.
            var bHavePenaltyInfo = personsList.First() is IHavePenaltyInfo;
            // The income type code is written once for the whole registry, for example code 2
            // becomes "2"; without penalty info it stays null.
            var incomeTypeCode = bHavePenaltyInfo ? ((IHavePenaltyInfo)personsList.First()).IncomeTypeCode.ToString() : null;
            // Select is deferred, so this mapping runs only when the generator enumerates
            // allPersons.
            var allPersons = personsList.Select(person => new TransferSummPerson
                {
                    CardNumber = person.CardNumber,
                    Name = person.Name,
                    Patronymic = person.Patronymic,
                    Surname = person.Surname,
                    Summ = person.Summ,
                    PenaltySum = bHavePenaltyInfo && person is IHavePenaltyInfo ? ((IHavePenaltyInfo)person).PenaltySum : 0
                });
            // DateTime.Now is read at generation time and is separate from the registry date the
            // user chose.
            var generator = new TransferSummFufGenerator(DateTime.Now, GlobalOptions.СontractNumber, GlobalOptions.OrganizationName, DialogOptions.GuideAsString, allPersons)
                {
                    ДатаДоговора = GlobalOptions.ContractDate,
                    Инн = GlobalOptions.OrganizationInn,
                    РасчетныйСчетОрганизации = GlobalOptions.OrganizationAccount,
                    Бик = GlobalOptions.OrganizationBik,
                    ДатаРеестра = DialogOptions.ReestrDate,
                    НомерРеестра = DialogOptions.FileNumberVm.ValueAsString,
                    КодВидаДохода = incomeTypeCode
                };
            generator.GenerateFile(path);
        }

        public override string GenerateFileName()
        {
            // For example, registry number "5" and GUID "abc" give the prefix followed by
            // _№5_abc.xml, placed under TransferDirectory after a backslash.
            var fileName = "ЗачислениеЗарплаты_№" + DialogOptions.FileNumberVm.ValueAsString + "_" + DialogOptions.GuideAsString + ".xml";
            return TransferDirectory + @"\" + fileName;
        }
    }
}
