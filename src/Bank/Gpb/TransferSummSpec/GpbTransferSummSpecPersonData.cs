/*
 * One row of the transfer register. Text properties carry display captions, while amounts are held
 * as double and exposed as text through SummAsString and PenaltySumAsString, both formatted by
 * DoubleToString with two decimals and a dot separator whatever the current culture.
 * PasportDocCode and IncomeTypeCode hold raw codes with no caption; the manager turns the document
 * code into PasportType.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using System.ComponentModel;
using System.Globalization;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    public class GpbTransferSummSpecPersonData: IPersonData, IHavePenaltyInfo
    {
        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public static NumberFormatInfo NumberFormat => new NumberFormatInfo { NumberDecimalSeparator = "." };

        [DisplayName("Номер п/п")]
        public string OrderNumber { get; set; }

        [DisplayName("Код организации")]
        public string OrganizationNumber { get; set; }

        [DisplayName("Наименование документа")]
        public string PasportType { get; set; }
        
        /// <summary>
        /// Raw document code read from the table; the manager looks it up to fill PasportType.
        /// </summary>
        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public int PasportDocCode { get; set; }

        [DisplayName("Серия документа")]
        public string PasportSeries { get; set; }

        [DisplayName("Номер документа")]
        public string PasportNumber { get; set; }

        [DisplayName("Фамилия")]
        public string Surname { get; set; }

        [DisplayName("Имя")]
        public string Name { get; set; }

        [DisplayName("Отчество")]
        public string Patronymic { get; set; }

        [DisplayName("Номер счета клиента")]
        public string CardNumber { get; set; }
        
        [DisplayName("Сумма")]
        public string SummAsString => DoubleToString(Summ);

        [DisplayName("БИК Банка получателя")]
        public string DestinationBankBik { get; set; }

        [DisplayName("Назначение платежа")]
        public string DestinationPayment { get; set; }

        [DisplayName("ИНН Банка получателя")]
        public string DestinationBankInn { get; set; }

        [DisplayName("Транзитный/сводный счет в Банке получателя")]
        public string DestinationBankCardNumber { get; set; }

        [DisplayName("Наименование транзитного/ сводного счета в Банке получателя")]
        public string DestinationBankCardNumberName { get; set; }

        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public double Summ { get; set; }

        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public static string DoubleToString(double summ)
        {
            // "F2" rounds to two decimals with no group separators, so 1000000 gives "1000000.00".
            return summ.ToString("F2", NumberFormat) ?? "";
        }

        [DisplayName("Примечание")]
        public string Comment { get; set; }

        [DisplayName("Сумма взысканных средств")]
        public string PenaltySumAsString => DoubleToString(PenaltySum);

        /// <summary>
        /// The shown deserializer does not read this column, so records it creates keep 0 here.
        /// </summary>
        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public int IncomeTypeCode { get; set; }

        [ExcelDataFormat(DataType = DataType.CurrencyMoney)]
        public double PenaltySum { get; set; }
    }
}
