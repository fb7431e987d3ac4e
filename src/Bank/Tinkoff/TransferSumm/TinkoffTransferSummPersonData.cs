/*
 * Plain records for one transfer line. The subclass adds an income type code and a penalty sum,
 * and the business manager tests for IHavePenaltyInfo to decide whether to use them.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public class TinkoffTransferSummPersonData : IPersonData
    {
        public int Npp { get; set; }

        public string CardNumber { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string Patronymic { get; set; }

        public double Summ { get; set; }
    }

    public class TinkoffTransferSummPersonDataWithPenaltyInfo : TinkoffTransferSummPersonData, IHavePenaltyInfo
    {
        public int IncomeTypeCode { get; set; }

        public double PenaltySum { get; set; }
    }
}
