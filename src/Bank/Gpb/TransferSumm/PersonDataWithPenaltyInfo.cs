/*
 * Extends a payee record with an income type code and a penalty sum, plus the penalty shown as
 * two-decimal text. The Excel export takes its penalty branch when the first record implements
 * IHavePenaltyInfo, as this type does.
 */
using System.ComponentModel;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class PersonDataWithPenaltyInfo :  PersonData, IHavePenaltyInfo
    {
        [DisplayName("Сумма взысканных средств")]
        public string PenaltySumAsString { get { return DoubleToString(PenaltySum); } }

        [ExcelDataFormat(DataType = DataType.Number)]
        public int IncomeTypeCode { get; set; }

        [ExcelDataFormat(DataType = DataType.Number)]
        public  double PenaltySum { get; set; }
    }
}
