/*
 * Maps a form kind number to a bank and a dialog type through BankHelper, and from the bank
 * derives the names of its settings file, its settings table and its print template. Bank and
 * DialogType are recomputed from KindForm on every read, so every derived name follows the value
 * given to the constructor.
 */
using System.IO;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class BankCommon
    {
        public BankCommon(IPrnTable table, int kindForm, string mainId)
        {
            Table = table;
            KindForm = kindForm;
            MainId = mainId;
        }

        public IPrnTable Table { get; }

        /// <summary>
        /// Recomputed by BankHelper on every access; nothing is cached, so NastrFileName,
        /// NastrTableName and GetXltFileName each call it again.
        /// </summary>
        public Bank Bank => BankHelper.DefineBank(KindForm);

        public DialogType DialogType => BankHelper.DefineDialogType(KindForm);

        public string MainId { get; }

        public int KindForm { get; }

        public string NastrFileName => GetNastrFileName(Bank);

        /// <summary>
        /// For example, Bank.Sber gives "bankSber.cnf", and any bank without a case here gives an
        /// empty string.
        /// </summary>
        public static string GetNastrFileName(Bank bank)
        {
            switch (bank)
            {
                case Bank.Valdevik:
                    return "valdevik_bank.cnf";
                case Bank.Gpb:
                    return "gpb_bank.cnf";
                case Bank.Vtb:
                    return "vtb24.cnf";
                case Bank.Sber:
                    return "bankSber.cnf";
                case Bank.Moscow:
                    return "bankmsk.cnf";
                case Bank.Alfa:
                    return "alfabank.cnf";
                case Bank.RosSelHoz:
                    return "RosSelhB.cnf";
                case Bank.Ubrir:
                    return "Ubrir.cnf";
                case Bank.Tinkoff:
                    return "Tcs.cnf";
                default:
                    return "";
            }
        }

        public string NastrTableName => GetNastrTableName(Bank);

        /// <summary>
        /// Unlisted banks get an empty table name, the same as their empty file name.
        /// </summary>
        public static string GetNastrTableName(Bank bank)
        {
            switch (bank)
            {
                case Bank.Valdevik:
                case Bank.Gpb:
                case Bank.Vtb:
                case Bank.Alfa:
                case Bank.RosSelHoz:
                case Bank.Ubrir:
                case Bank.Tinkoff:
                    // Valdevik, Gpb, Vtb, Alfa, RosSelHoz, Ubrir and Tinkoff use their config file name
                    // without extension as the table name, e.g. "vtb24.cnf" gives "vtb24";
                    // changing a file name above also changes where their options are stored.
                    return Path.GetFileNameWithoutExtension(GetNastrFileName(bank));
                // Sber and Moscow use fixed table names that do not match their file names, so
                // "bankSber.cnf" is stored under "sberbank".
                case Bank.Sber:
                    return "sberbank";
                case Bank.Moscow:
                    return "mskbank";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only three banks have a template, and only for the TransferSumm dialog; every other
        /// combination returns null, which PrintInternal passes on to PathHelper.GetXltPath.
        /// </summary>
        public string GetXltFileName()
        {
            switch (Bank)
            {
                case Bank.Valdevik:
                    return DialogType == DialogType.TransferSumm ? "valdevik_ved.xlt" : null;
                case Bank.RosSelHoz:
                    return DialogType == DialogType.TransferSumm ? "ross_sum.xlt" : null;
                case Bank.Alfa:
                    return DialogType == DialogType.TransferSumm ? "alf_ved_PenaltyInfo.xlt" : null;
                default:
                    return null;
            }
        }
    }
}
