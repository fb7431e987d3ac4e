/*
 * Exposes the EGISSO export and reference import to COM callers. MakeFuf reads rows from a print
 * table into EgissoTableRecord values, maps them into an EgissoFuf object graph and returns it;
 * SerializeFuf then writes that object to an XML file in Windows-1251. FillReference asks for a
 * CSV reference file, parses it with EgissoReferenceConverter and merges its measure rows into
 * another table. Each step returns a Result, chained with OnSuccess so the first failure stops the
 * chain; failures are logged and shown to the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CSharpFunctionalExtensions;
using NLog;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.SharedEnums;
using TelnoVik.KZ.Forms;
using usefulLib;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class EgissoManager : IEgissoManager
    {
        /// <summary>
        /// Shared by all instances; used to log failed Results.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly KZApp _kzApp;
        private readonly IOptions _options;
        private readonly IUserInteraction _userInteraction;

        /// <summary>
        /// The options and user-interaction services are resolved once here and reused by every
        /// call.
        /// </summary>
        public EgissoManager(KZApp kzApp)
        {
            _kzApp = kzApp;
            _options = kzApp.GetService<IOptions>();
            _userInteraction = _kzApp.GetService<IUserInteraction>();
        }

        /// <summary>
        /// Takes the table as object for COM; it must be an IPrnTable, or deserialization fails.
        /// Returns null on any failure after logging it and showing a message box, so callers must
        /// test for null before passing the result to SerializeFuf.
        /// </summary>
        public EgissoFuf MakeFuf(object table)
        {
            // The three steps match the three Update calls below.
            using (var progress = new Progress(3, "Выгрузка реестра Егиссо"))
            {
                progress.Update("Получаем значения настроек");
                // Trailing spaces are trimmed from the configured code, and the same value is
                // copied into every payment.
                string oszCode = _options.Get("OSZCode", "egisso").TrimEnd();
                progress.Update("Получаем данные из таблицы");
                // MakeFufImpl runs only when every row deserialized; otherwise the deserialization
                // failure flows on unchanged.
                var result = DeserializeTable(table)
                        .OnSuccess(
                                    records =>
                                    {
                                        progress.Update("Формируем фуф");
                                        return MakeFufImpl(records, oszCode);
                                    });
                if (result.IsFailure)
                {
                    result.WriteToLog(Logger);
                   MsgBox.ShowError(result.Error);
                   return null;
                }

                return result.Value;
            }
        }
        
        /// <summary>
        /// Expects the object returned by MakeFuf. Creates the target directory if needed, binds
        /// each namespace URI to its configured prefix, writes the file in Windows-1251 with an XML
        /// declaration, and tells the user where it is. After serialization throws
        /// InvalidOperationException it reports the error and returns false. Other exceptions,
        /// including a failed cast of fuf, propagate to the caller.
        /// </summary>
        public bool SerializeFuf(string filePath, object fuf)
        {
            string directoryName = Path.GetDirectoryName(filePath);
            // GetDirectoryName yields null for a root path, so nothing is created then.
            if (directoryName != null && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var namespaces = new XmlSerializerNamespaces();
            try
            {
                foreach (KeyValuePair<string, string> namespacePrefix in EgissoFufConst.NamespacePrefix)
                {
                    // XmlSerializerNamespaces.Add takes the prefix first, so the dictionary's
                    // values are prefixes and its keys are namespace URIs.
                    namespaces.Add(namespacePrefix.Value, namespacePrefix.Key);
                }

                GenericSerializer.CreateSerializer<EgissoFuf>(null,
                                                              null,
                                                              SerializeEncoding.Encoding1251,
                                                              AppendXmlDeclaration.Yes,
                                                              namespaces)
                                 .WriteFile((EgissoFuf)fuf, filePath);
                // Reached only after WriteFile returns, so the success message is not shown when
                // the write throws.
                MsgBox.ShowOpenFolderMsg($"Файл {filePath} успешно сохранен", Path.GetDirectoryName(filePath), "Контур-Зарплата", System.Windows.MessageBoxImage.Asterisk);
                return true;
            }
            catch (InvalidOperationException exception)
            {
                _userInteraction.MakeReport(UserInteractionEventLevel.Error, $"Ошибка сохранения файла {filePath}:\n{exception.AllExceptionMessages()}");
            }

            return false;
        }
        
        /// <summary>
        /// Chains three steps: choose a CSV file, parse it, merge the rows into the table. On
        /// success the summary text from ReferenceUpdate is reported as a notice. A failure from
        /// the dialog, the parser or the merge is logged and reported as an error.
        /// </summary>
        public void FillReference(object table)
        {
            var converter = new EgissoReferenceConverter();
            var result = converter.AskReferenceFilePath()
                .OnSuccess(filePath =>  converter.ReadReference(filePath)
                .OnSuccess(referenceItems => ReferenceUpdate(referenceItems, (IPrnTable)table)));
            if (result.IsSuccess)
            {
                _userInteraction.MakeReport(UserInteractionEventLevel.Notify, $"Справочник загружен:\n{result.Value}");
                return;
            }
            result.WriteToLog(Logger);
            _userInteraction.MakeReport(UserInteractionEventLevel.Error, result.Error);
        }

        /// <summary>
        /// Merges reference rows into the table by MszGuid, compared as exact, case-sensitive
        /// strings. Table rows with a matching reference row take its name and local category;
        /// reference rows whose guid no table row has are appended. Returns a summary of added and
        /// updated counts, or a failure holding any exception thrown.
        /// </summary>
        private Result<string> ReferenceUpdate(List<EgissoReferenceItem> referenceItems, IPrnTable prnTable)
        {
            try
            {
                // The code page is set before the table is wrapped, as DeserializeTable also does.
                prnTable.CodePage = TCodePage.cpWin1251;
                int updatedItemsCount = 0;
                using (var table = new KTable(prnTable, false))
                {
                    // Edits go through this list's index setter, and additions through its Add.
                    IList<EgissoReferenceItem> tableRecords = table.AsListByContract<EgissoReferenceItem>();
                    var notInTableItems = new List<EgissoReferenceItem>();
                    int foundInTableRecordNumber = 0;
                    foreach (EgissoReferenceItem tableRecord in tableRecords)
                    {
                        // If the reference holds the guid more than once, the first occurrence is
                        // used.
                        EgissoReferenceItem fuondedReferenceItem = referenceItems.FirstOrDefault(item => item.MszGuid == tableRecord.MszGuid);
                        // Совпадающие guid (есть в ТС и в справочнике)
                        if (fuondedReferenceItem != null)
                        {
                            // Rows already equal to their reference row are left alone and not
                            // counted as updated.
                            if (!tableRecord.Equals(fuondedReferenceItem))
                            {
                                tableRecord.MszName = fuondedReferenceItem.MszName;
                                tableRecord.LocalCatGuid = fuondedReferenceItem.LocalCatGuid;
                                tableRecord.LocalCatName = fuondedReferenceItem.LocalCatName;
                                tableRecords[foundInTableRecordNumber] = tableRecord;
                                updatedItemsCount++;
                            }

                        }
                        // The counter advances for every table row, matched or not, so it stays
                        // equal to the current row's position in the list.
                        foundInTableRecordNumber++;
                    }
                    // New rows are collected first and appended after the scan, so each is checked
                    // only against the rows the table had before. Two reference rows with the same
                    // new guid are therefore both added.
                    foreach (EgissoReferenceItem referenceItem in referenceItems)  //Ищем в справочнике guid, которых нет в ТС
                    {
                        if (tableRecords.All(record => record.MszGuid != referenceItem.MszGuid))
                        {
                            notInTableItems.Add(referenceItem);
                        }
                    }
                    notInTableItems.ForEach(record => tableRecords.Add(record));
                    // With 2 new rows and no updates the text holds only the added count. The
                    // updated line appears only when updatedItemsCount is above zero, with its
                    // noun form chosen by NounAfterNumeral for that count.
                    return Result.Ok($"Добавили строк:{notInTableItems.Count}" +
                                     (updatedItemsCount > 0
                                     ? $"\nОбновили данные в {updatedItemsCount} {NounAfterNumeral.Noun(updatedItemsCount, "строке", "строках", "строках")}" 
                                     : ""));
                }
            }
            catch (Exception e)
            {
                return Result.Fail<string>(e.Message, e);
            }
        }

        /// <summary>
        /// Builds one package with a fresh GUID and one payment per record, in record order, each
        /// with its own fresh GUID as ID. Person data, measure and category GUIDs, dates and amount
        /// are copied from the record, and GUIDs are written in the hyphenated D form. An empty
        /// list gives a package with no facts.
        /// </summary>
        private Result<EgissoFuf> MakeFufImpl(List<EgissoTableRecord> records, string oszCode)
        {
            // ToArray runs the mapping inside the try, so an exception from any record turns into
            // a failed Result.
            try
            {
                // Read once, so every payment's lastChanging carries the same timestamp.
                DateTime creationDateTime = DateTime.Now;
                var egissoFuf = new EgissoFuf
                                    {
                                            EgissoPackage = new EgissoPackage
                                                                {
                                                                        PackageID = Guid.NewGuid().ToString("D"),
                                                                        PackagePayments = new EgissoPayments
                                                                                              {
                                                                                                      Payments = records.Select(
                                                                                                                                record =>
                                                                                                                                        new EgissoPayment
                                                                                                                                            {
                                                                                                                                                    Id = Guid.NewGuid().ToString(),
                                                                                                                                                    OszCode = oszCode,
                                                                                                                                                    PersonData = new EgissoPersonData
                                                                                                                                                                     {
                                                                                                                                                                             SNILS = record.Snils,
                                                                                                                                                                             FamilyName = record.Surname,
                                                                                                                                                                             FirstName = record.Name,
                                                                                                                                                                             Patronymic = record.Patronymic,
                                                                                                                                                                             Gender = record.Gender,
                                                                                                                                                                             BirthDate = record.BirthDate
                                                                                                                                                                     },
                                                                                                                                                    MszGuid = record.MszGuid.ToString("D"),
                                                                                                                                                    CategoryGuid = record.CategoryGuid.ToString("D"),
                                                                                                                                                    DecisionDate = record.DecisionDate,
                                                                                                                                                    StartDate = record.StartDate,
                                                                                                                                                    FinishDate = record.FinishDate,
                                                                                                                                                    NeedsCriteria = new EgissoNeedsCriteria(),
                                                                                                                                                    AssignmentInfo =  new EgissoAssignmentInfo
                                                                                                                                                                          {
                                                                                                                                                                                  MonetaryForm = new EgissoMonetaryForm
                                                                                                                                                                                                     {
                                                                                                                                                                                                             Amount = record.Summ
                                                                                                                                                                                                     }
                                                                                                                                                                          },
                                                                                                                                                    LastChanging = creationDateTime
                                                                                                                                            }
                                                                                                                               ).ToArray()
                                                                                              }
                                                                }
                                    };
                return Result.Ok(egissoFuf);
            }
            catch (Exception e)
            {
                return Result.Fail<EgissoFuf>(e.Message, e);
            }
        }


        /// <summary>
        /// Turns the table into EgissoTableRecord values. When the table has marked records, only
        /// those are read and the progress total comes from GetCountInsertRcr; otherwise every
        /// record is read against Count_Rcr. It stops at the first record that fails to
        /// deserialize, or when the user cancels the progress, and returns that failure or cancel.
        /// Exceptions become failures that carry only the message.
        /// </summary>
        private static Result<List<EgissoTableRecord>> DeserializeTable(object table)
        {
            try
            {
                var egissoTableRecords = new List<EgissoTableRecord>();
                var prnTable = (IPrnTable)table;
                prnTable.CodePage = TCodePage.cpWin1251;
                using (var ktable = new KTable(prnTable, false))
                {
                    bool hasMarkedRecords = prnTable.HasMarkedRecords();
                    using (var progress = new Progress((uint)(hasMarkedRecords ? prnTable.GetCountInsertRcr() : prnTable.Count_Rcr())))
                    {
                        var recordIdx = 0;
                        foreach (IKTableRecord tableRecord in ktable)
                        {
                            // recordIdx counts every record, so IsRecordMarked gets the table
                            // position and the error text the 1-based row number.
                            ++recordIdx;
                            // Example: the third record has recordIdx 3, so IsRecordMarked is
                            // asked about position 2, and an error names row 3.
                            if (hasMarkedRecords && !prnTable.IsRecordMarked(recordIdx - 1))
                            {
                                continue;
                            }
                            // Increment is called only for records that are processed, so progress
                            // counts up to the total chosen above; a true result means the user
                            // cancelled.
                            if (progress.Increment())
                            {
                                return Result.Cancel<List<EgissoTableRecord>>("Прервано пользователем");
                            }

                            var recordResult = EgissoTableRecord.Deserialize(tableRecord)
                                    .DecorateFailureString(
                                            str => $"Ошибка при обработке строки:{recordIdx}\n{str}"
                                    );
                            if (recordResult.IsFailure)
                            {
                                return Result.Fail<List<EgissoTableRecord>>(recordResult.Error, recordResult.ErrObj);
                            }

                            egissoTableRecords.Add(recordResult.Value);
                        }
                    }
                    return Result.Ok(egissoTableRecords);
                }
            }
            catch (Exception e)
            {
                return Result.Fail<List<EgissoTableRecord>>(e.Message);
            }
        }
    }
}
