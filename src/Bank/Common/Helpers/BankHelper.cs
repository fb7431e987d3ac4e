/*
 * Keeps a static table that ties each bank and dialog type to a template number, and looks it up
 * in either direction; when nothing matches, the lookups return -1 or NotSet. The instance part
 * runs script code through the IXMachine given to the constructor. One method loads the
 * BANK\common module just for one call, to ask which card field pseudonym a template uses. The
 * other calls Get_CardNumber to read a card number for that pseudonym and a date. The static
 * lookups need no instance.
 */
using System.Collections.Generic;
using System.Linq;
using XMachineLib;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    public class BankHelper
    {
        /// <summary>
        /// The static constructor fills BankTemplates before the class is first used, so every
        /// lookup sees the table. Each template number and each bank/dialog pair appears once; the
        /// lookups use SingleOrDefault, which throws if an added row repeats either key.
        /// </summary>
        static BankHelper()
        {
            BankTemplates = new List<BankTemplateInfo>
                {
                    new BankTemplateInfo {TemplateNumber = 137, Bank = Common.Bank.Sber, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 136, Bank = Common.Bank.Sber, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 138, Bank = Common.Bank.Sber, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 144, Bank = Common.Bank.Gpb, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 155, Bank = Common.Bank.Gpb, DialogType = DialogType.TransferSummSpec},
                    new BankTemplateInfo {TemplateNumber = 143, Bank = Common.Bank.Gpb, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 145, Bank = Common.Bank.Gpb, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 133, Bank = Common.Bank.Vtb, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 134, Bank = Common.Bank.Vtb, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 135, Bank = Common.Bank.Vtb, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 128, Bank = Common.Bank.Alfa, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 129, Bank = Common.Bank.Alfa, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 130, Bank = Common.Bank.Alfa, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 146, Bank = Common.Bank.RosSelHoz, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 97, Bank = Common.Bank.Ubrir, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 98, Bank = Common.Bank.Ubrir, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 99, Bank = Common.Bank.Ubrir, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 150, Bank = Common.Bank.Tinkoff, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 151, Bank = Common.Bank.Tinkoff, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 152, Bank = Common.Bank.Tinkoff, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 153, Bank = Common.Bank.Tinkoff, DialogType = DialogType.OpenCardSpec},
                    new BankTemplateInfo {TemplateNumber = 154, Bank = Common.Bank.Tinkoff, DialogType = DialogType.TransferSummSpec},
                    new BankTemplateInfo {TemplateNumber = 91, Bank = Common.Bank.Valdevik, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 92, Bank = Common.Bank.Valdevik, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 93, Bank = Common.Bank.Valdevik, DialogType = DialogType.ImportCard},
                    new BankTemplateInfo {TemplateNumber = 118, Bank = Common.Bank.Moscow, DialogType = DialogType.TransferSumm},
                    new BankTemplateInfo {TemplateNumber = 119, Bank = Common.Bank.Moscow, DialogType = DialogType.OpenCard},
                    new BankTemplateInfo {TemplateNumber = 120, Bank = Common.Bank.Moscow, DialogType = DialogType.ImportCard},
                };
        }

        public IXMachine XMachine { get; }

        public BankHelper(IXMachine xMachine)
        {
            XMachine = xMachine;
        }

        /// <summary>
        /// Vtb with OpenCard finds one row and gives 134; Gpb with OpenCardSpec has no row and
        /// gives -1.
        /// </summary>
        public static int TemplateNumber(Bank bank, DialogType dialogType)
        {
            var result = BankTemplates.SingleOrDefault(p => p.Bank == bank && p.DialogType == dialogType);

            return result?.TemplateNumber ?? -1;
        }

        /// <summary>
        /// Reverse lookup by template number: 155 gives TransferSummSpec, and an unlisted number
        /// gives DialogType.NotSet.
        /// </summary>
        public static DialogType DefineDialogType(int templateNumber)
        {
            var result = BankTemplates.SingleOrDefault(p => p.TemplateNumber == templateNumber);

            return result?.DialogType ?? DialogType.NotSet;
        }

        /// <summary>
        /// Same search as DefineDialogType but returns the bank: 97 gives Ubrir, and an unlisted
        /// number gives Bank.NotSet.
        /// </summary>
        public static Common.Bank DefineBank(int templateNumber)
        {
            var result = BankTemplates.SingleOrDefault(p => p.TemplateNumber == templateNumber);

            return result?.Bank ?? Common.Bank.NotSet;
        }

        /// <summary>
        /// The script stores the number in __BankTemplateNumber and returns what
        /// DefineCardNumberKchFieldByTemplateNumber gives. The module is loaded only around this
        /// call, and the result is cast directly to string.
        /// </summary>
        public string GetBankCardKchPseudo(int templateNumber)
        {
            var module = @"BANK\common";
            XMachine.LoadModule(module);
            var result = (string) XMachine.Evaluate(@"__BankTemplateNumber=templateNumber;return DefineCardNumberKchFieldByTemplateNumber(templateNumber);",
                new object[]
                    {
                        "templateNumber", templateNumber
                    });
            XMachine.UnloadModule(module);

            return result;
        }

        /// <summary>
        /// Loads no module itself, so Get_CardNumber must already be reachable in the XMachine. The
        /// date is passed as ToKDateString text, and trailing spaces are trimmed from the script's
        /// answer.
        /// </summary>
        public string GetBankCardNumber(string kchPseudo, System.DateTime date)
        {
            return XMachine.Call("Get_CardNumber", kchPseudo, date.ToKDateString()).ToString().TrimEnd();
        }

        /// <summary>
        /// Public and mutable; filled once by the static constructor and read by all three static
        /// lookups.
        /// </summary>
        public static List<BankTemplateInfo> BankTemplates;
    }
    /// <summary>
    /// One row of the template table: a template number with its bank and dialog type.
    /// </summary>
    public class BankTemplateInfo
    {
        public int TemplateNumber { get; set; }
        public Common.Bank Bank { get; set; }
        public DialogType DialogType { get; set; }
    }
}
