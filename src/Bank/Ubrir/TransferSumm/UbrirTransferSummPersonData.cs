/*
 * One payee row: card number, amount and full name. Surname, name and patronymic are derived from
 * Fio by FioHelper on each read. TxtFile numbers give the positions used by the text writer. The
 * subtype adds an income type code and a penalty sum, and is what the serializer produces when
 * those columns read successfully.
 */
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummPersonData : IPersonData
    {
        public int Npp { get; set; }

        [TxtFile(1)]
        public string CardNumber { get; set; }
        [TxtFile(3)]
        public string Surname
        {
            get { return FioHelper.GetFamilia(Fio); }
        }

        [TxtFile(4)]
        public string Name
        {
            get { return FioHelper.GetName(Fio); }
        }

        [TxtFile(5)]
        public string Patronymic
        {
            get { return FioHelper.GetPatronymic(Fio); }
        }

        [TxtFile(2)]
        public double Summ { get; set; }

        public string Fio { get; set; }
    }

    /// <summary>
    /// Checked through IHavePenaltyInfo when the XML is built; IncomeTypeCode has no TxtFile
    /// position.
    /// </summary>
    public class UbrirTransferSummPersonDataWithPenaltyInfo : UbrirTransferSummPersonData, IHavePenaltyInfo
    {
        public int IncomeTypeCode { get; set; }

        [TxtFile(6)]
        public double PenaltySum { get; set; }
    }

}
