/*
 * Describes one payee row of the transfer export: order number, organization code, passport data,
 * name parts, card account, amount and comment. DisplayName attributes carry the captions. The
 * amount is kept as a double and is also offered as text via DoubleToString.
 */
using System.ComponentModel;
using System.Globalization;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class PersonData : IPersonData
    {
        [ExcelDataFormat(DataType = DataType.Number)]
        public static NumberFormatInfo NumberFormat
        {
            get
            {
                // A new format is built on each access, with a dot as the decimal separator
                // regardless of the current culture.
                return new NumberFormatInfo
                    {
                        NumberDecimalSeparator = "."
                    };
            }
        }

        [DisplayName("Номер п/п")]
        public string OrderNumber { get; set; }

        [DisplayName("Код организации")]
        public string OrganizationNumber { get; set; }

        [DisplayName("Тип паспорта")]
        public string PasportType { get; set; }

        [ExcelDataFormat(DataType = DataType.Number)]
        public int PasportDocCode { get; set; }
        [DisplayName("Серия паспорта")]
        public string PasportSeries { get; set; }
        [DisplayName("Номер паспорта")]
        public string PasportNumber { get; set; }
        
        [DisplayName("Фамилия")]
        public string Surname { get; set; }
        [DisplayName("Имя")]
        public string Name { get; set; }
        [DisplayName("Отчество")]
        public string Patronymic { get; set; }

        [DisplayName("Номер Счета карты Держателя")]
        public string CardNumber { get; set; }

        [DisplayName("Сумма")]
        public string SummAsString { get { return DoubleToString(Summ); } }

        [ExcelDataFormat(DataType = DataType.Number)]
        public double Summ { get; set; }

        [ExcelDataFormat(DataType = DataType.Number)]
        public static string DoubleToString(double summ)
        {
            // Fixed two decimals with a dot, so 1234.5 becomes "1234.50"; the F format adds no
            // group separators.
            return summ.ToString( "F2", NumberFormat) ?? "";
        }


        [DisplayName("Примечание")]
        public string Comment { get; set; }
    }
}
