/*
 * Builds the registry file for transfers to other banks, following the same
 * TransferSummFufGenerator path as the ordinary Tinkoff transfer. Person records become
 * TransferSummPerson entries. Contract and organization data come from the common options, and the
 * registry date, number and GUID come from the dialog options. GenerateFileName reads the same
 * number and GUID with its own prefix, so the file name and the contents stay matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecBusinessManager : BankBusinessManagerBase<TinkoffTransferSummSpecPersonData, TinkoffTransferSummSpecDialogOptions, TinkoffCommonDialogOptions, References>
    {
        public TinkoffTransferSummSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public TinkoffTransferSummSpecBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, TinkoffCommonDialogOptions globalOptions,
                                            TinkoffTransferSummSpecDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<TinkoffTransferSummSpecPersonData> persons)
        {
            // A list input is reused as is, which avoids a second enumeration; an empty input
            // makes First throw InvalidOperationException.
            var personsList = persons as IList<TinkoffTransferSummSpecPersonData> ?? persons.ToList();
            // Penalty handling depends on the first record alone. A later record without
            // IHavePenaltyInfo gets a zero penalty, and if the first record lacks it, every
            // penalty is 0 and the income code is null.
            var bHavePenaltyInfo = personsList.First() is IHavePenaltyInfo;
            var incomeTypeCode = bHavePenaltyInfo ? ((IHavePenaltyInfo)personsList.First()).IncomeTypeCode.ToString() : null;
            // The projection is deferred until the generator enumerates it.
            var allPersons = personsList.Select(person => new TransferSummPerson
                {
                    CardNumber = person.CardNumber,
                    Name = person.Name,
                    Patronymic = person.Patronymic,
                    Surname = person.Surname,
                    Summ = person.Summ,
                    PenaltySum = bHavePenaltyInfo && person is IHavePenaltyInfo ? ((IHavePenaltyInfo)person).PenaltySum : 0
                });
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
            // With registry number "7" and GUID "g", the name is the prefix plus _№7_g.xml inside
            // TransferDirectory.
            var fileName = "ЗачислениеЗарплатыВДругиеБанки_№" + DialogOptions.FileNumberVm.ValueAsString + "_" + DialogOptions.GuideAsString + ".xml";
            return TransferDirectory + @"\" + fileName;
        }
    }
}
