/*
 * Carries one person's row for the transfer register, read from the table by SerializerSummToCard.
 * The TxtFile attributes mark the values the text writer emits, and amounts are formatted with two
 * decimals and a dot separator.
 */
using System.Globalization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    public class PersonData : IPersonData
    {
        /// <summary>
        /// Built anew on each read, with '.' as the decimal separator whatever the current culture.
        /// </summary>
        public static NumberFormatInfo NumberFormat
        {
            get
            {
                return new NumberFormatInfo
                {
                    NumberDecimalSeparator = "."
                };
            }
        }

        [TxtFile(1, 20, -1)] public string CardNumber { get; set; }

        [TxtFile(2, 26, -1)] public string Surname { get; set; }

        [TxtFile(3, 26, -1)] public string Name { get; set; }

        [TxtFile(4, 26, -1)] public string Patronymic { get; set; }

        [TxtFile(5, 15, -1)] public string SummAsString { get { return DoubleToString(Summ); } }

        public double Summ { get; set; }

        public static string DoubleToString(double summ)
        {
            // e.g. 1234.5 gives '1234.50'.
            return summ.ToString("F2", NumberFormat) ?? "";
        }

        public string PaymentName { get; set; }

        public string Month { get; set; }

        public int NdflStatus { get; set; }

        public string Fio
        {
            get { return Surname + " " + Name + " " + Patronymic; }
        }

        public string IncomeType { get; set; }

        [TxtFile(6, 15, -1)]
        public string PenaltySumAsString { get { return !(PenaltySum < 0.00000001 && PenaltySum > -0.00000001) ? DoubleToString(PenaltySum) : ""; } }

        public double PenaltySum { get; set; }
    }
}
