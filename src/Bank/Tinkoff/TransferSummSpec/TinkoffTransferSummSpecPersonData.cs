/*
 * Person records for the other-banks registry. The subclass carries the income type code and
 * penalty sum that the business manager reads through IHavePenaltyInfo when the first record has
 * them.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public class TinkoffTransferSummSpecPersonData : IPersonData
    {
        public int Npp { get; set; }

        public string CardNumber { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string Patronymic { get; set; }

        public double Summ { get; set; }
    }

    public class TinkoffTransferSummSpecPersonDataWithPenaltyInfo : TinkoffTransferSummSpecPersonData, IHavePenaltyInfo
    {
        public int IncomeTypeCode { get; set; }

        public double PenaltySum { get; set; }
    }
}
