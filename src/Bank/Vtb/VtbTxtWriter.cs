/*
 * Supports the bank's text register output: VtbTxtWriterHelper picks the person record type a file
 * uses and creates a matching TxtWriter, VtbReferences supplies code lists used by the dialog and
 * by header and footer values, and TxtWriter adapts the shared TxtWriterBase to IVtbTxtWriter.
 * DefineDestType and CreateTxtWriter work as a pair, since the Type returned by the first is the
 * only thing the second switches on, so a new record type has to be added to both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Vtb
{
    public static class VtbTxtWriterHelper
    {
        public static IVtbTxtWriter CreateTxtWriter(Type destType, string path, bool rewriteIfExist, Encoding encoding, char delimiter = ';')
        {
            // Matches on the simple type name only, without namespace; the delimiter defaults to a
            // semicolon.
            switch (destType.Name)
            {
                case "PersonData":
                    return new TxtWriter<TransferSumm.PersonData>(path, rewriteIfExist, encoding, delimiter);
                case "PersonDataWithPenaltyInfo":
                    return new TxtWriter<TransferSumm.PersonDataWithPenaltyInfo>(path, rewriteIfExist, encoding, delimiter);
                case "PersonDataWithSmsCode":
                    return new TxtWriter<TransferSumm.PersonDataWithSmsCode>(path, rewriteIfExist, encoding, delimiter);
                case "PersonDataWithSmsCodeAndBik":
                    return new TxtWriter<TransferSumm.PersonDataWithSmsCodeAndBik>(path, rewriteIfExist, encoding, delimiter);
            }
            // Any type not listed above ends here, with its name in the message.
            throw new Exception("Для типа " + destType.Name + " не удалось создать TxtWriter");
        }

        public static Type DefineDestType(IList<TransferSumm.PersonData> persons, TransferSumm.DialogOptions dialogOptions)
        {
            // Checked in priority order: multi mode, then the SMS code flag, then penalty info on
            // the first person, then the plain record. The list is read only when both flags are
            // off, and First() then throws on an empty list.
            if (dialogOptions.IsCheckedMulti)
                return typeof(TransferSumm.PersonDataWithSmsCodeAndBik);
            if (dialogOptions.IsCheckedSendSmsCode)
                return typeof(TransferSumm.PersonDataWithSmsCode);
            if (persons.First() is Common.Interfaces.IHavePenaltyInfo)
                return typeof(TransferSumm.PersonDataWithPenaltyInfo);
            return typeof(TransferSumm.PersonData);
        }
    }



    /// <summary>
    /// Fixed reference lists; each item pairs a code with a display text, kept in the order given
    /// here.
    /// </summary>
    public class VtbReferences : Common.References
    {
        public System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem> EdoType { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem> CurrencyType { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem> OperationType { get; set; }

        /// <summary>
        /// FormatTypes is not assigned in this constructor and stays null until set elsewhere.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem> FormatTypes { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem> PaymentTypes { get; set; }


        public VtbReferences()
        {
            EdoType = new System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem>
                {
                    new Common.ReferenceItem("1", "ЭДО с использованием системы «Банк-Клиент Онлайн»"),
                    new Common.ReferenceItem("2", "ЭДО, отличный от системы «Банк-Клиент Онлайн»")
                };
            // DialogOptions takes the first entry as its default, and BusinessManager maps the
            // selected code back to its text for the footer, e.g. "3" to "EUR".
            CurrencyType = new System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem>
                {
                    new Common.ReferenceItem("1", "RUR"),
                    new Common.ReferenceItem("2", "USD"),
                    new Common.ReferenceItem("3", "EUR")
                };
            // Codes equal the strings DialogOptions.SelectedOperationType returns.
            OperationType = new System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem>
                {
                    new Common.ReferenceItem("CREDIT", "Зачисление"),
                    new Common.ReferenceItem("DEBIT", "Списание")
                };
            // Codes are strings and are not in numeric order, so lookups have to match on Code
            // rather than position.
            PaymentTypes = new System.Collections.ObjectModel.ObservableCollection<Common.ReferenceItem>
                {
                    new Common.ReferenceItem("1", "Заработная плата"), 
                    new Common.ReferenceItem("2", "Стипендия учащимся"), 
                    new Common.ReferenceItem("3", "Пенсия, кроме п.9-11 ч.1 ст.101 229 ФЗ"), 
                    new Common.ReferenceItem("5", "Пособия и другие выплаты по безработице"), 
                    new Common.ReferenceItem("16", "Аванс по заработной плате"), 
                    new Common.ReferenceItem("18", "Премия"), 
                    new Common.ReferenceItem("19", "Отпускные"), 
                    new Common.ReferenceItem("23", "Авторское вознаграждение"), 
                    new Common.ReferenceItem("27", "Пособие по временной нетрудоспособности"), 
                    new Common.ReferenceItem("28", "Расчет при увольнении"), 
                    new Common.ReferenceItem("32", "Дивиденды"), 
                    new Common.ReferenceItem("49", "Выплаты по договорам ГПХ"), 
                    new Common.ReferenceItem("52", "Оклад за звание членов и членов-корр. академий наук"), 
                    new Common.ReferenceItem("65", "Плата по договору аренды или найма помещения"),
                    new Common.ReferenceItem("67", "Выплата по договору процентного займа (возврат процентов)"),
                    new Common.ReferenceItem("4", "Пенсия согласно п.9-11 ч.1 ст.101 229 ФЗ"), 
                    new Common.ReferenceItem("6", "Пособия на детей"), 
                    new Common.ReferenceItem("17", "Командировочные работнику"), 
                    new Common.ReferenceItem("21", "Субсидии"), 
                    new Common.ReferenceItem("22", "Алименты"), 
                    new Common.ReferenceItem("24", "Компенсации (по решению суда)"), 
                    new Common.ReferenceItem("25", "Компенсации (при выплате не в судебном порядке)"), 
                    new Common.ReferenceItem("26", "Компенсации (связанные с условиями труда)"), 
                    new Common.ReferenceItem("29", "Единовременое пособие ФСС"), 
                    new Common.ReferenceItem("30", "Выплаты опекунам, попечителям"), 
                    new Common.ReferenceItem("31", "Выплаты по договорам социального характера"), 
                    new Common.ReferenceItem("41", "Пособие по беременности и родам"), 
                    new Common.ReferenceItem("43", "Единовременное пособие за счет бюджета (кроме п.4. ч.1 ст 101 ФЗ 229)"), 
                    new Common.ReferenceItem("47", "Меры социальной поддержки"), 
                    new Common.ReferenceItem("48", "Пожизненное содержание судей"), 
                    new Common.ReferenceItem("54", "Возмещение вреда (кроме п.1 ч.1. ст 101 229 ФЗ)"), 
                    new Common.ReferenceItem("58", "Доплата к пенсии"), 
                    new Common.ReferenceItem("901", "Единовременная социальная выплата по Указу Президента РФ"), 
                    new Common.ReferenceItem("44", "Единовременное пособие за счет бюджета (п.4 ч.1 ст. 101 ФЗ 229)"), 
                    new Common.ReferenceItem("55", "Возмещение вреда жизни и здоровью по решению суда (п.1 ч1. ст.101 229 ФЗ)"), 
                    new Common.ReferenceItem("51", "Выплаты под отчет работнику"), 
                    new Common.ReferenceItem("66", "Выплата по договору процентного займа (возврат основного долга)"), 
                    new Common.ReferenceItem("68", "Выплата по договору процентного займа (предоставление займа)"),
                    new Common.ReferenceItem("99", "Иные выплаты")
                };
        }
    }

    /// <summary>
    /// Writer fixed to one record type; the base constructor receives the path and overwrite flag,
    /// and the encoding and delimiter are set on it afterwards.
    /// </summary>
    public class TxtWriter<TPersData> : Common.Helpers.TxtWriterBase<TPersData>, IVtbTxtWriter where TPersData : IPersonData
    {
        public TxtWriter(string path, bool rewriteIfExist, Encoding encoding, char delimiter = ';')
            : base(path, rewriteIfExist)
        {
            Encoding = encoding;
            Delimiter = delimiter;
        }

        /// <summary>
        /// Accepts any IPersonData but writes only instances of TransferSumm.PersonData; any other
        /// object is skipped without error.
        /// </summary>
        public void WriteOnePerson(IPersonData person)
        {
            var pDataWithPi = person as TransferSumm.PersonData;
            if (pDataWithPi != null)
            {
                base.WriteOnePerson(pDataWithPi);
            }
        }
    }
}
