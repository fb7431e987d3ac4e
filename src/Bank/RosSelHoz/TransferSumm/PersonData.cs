/*
 * Describes one employee row for the transfer. The subclass adds the income type code and
 * withholding sum, and its presence switches the export into withholding mode.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class PersonDataWithPenaltyInfo : PersonData, IHavePenaltyInfo
    {
        public int IncomeTypeCode { get; set; }
        public double PenaltySum { get; set; }
    }

    public class PersonData : IPersonData
    {
        public int Npp { get; set; }
        public string CardNumber { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string Patronymic { get; set; }

        public double Summ { get; set; }

        /// <summary>
        /// Joins the three parts with single spaces; a null part adds nothing, but the spaces
        /// around it remain.
        /// </summary>
        public string Fio => Surname + " " + Name + " " + Patronymic;
    }
}
