/*
 * Loads the EGISSO measure reference from a semicolon-separated CSV file in Windows-1251.
 * AskReferenceFilePath lets the user pick the file. ReadReference treats the first line as a
 * header, which FillFields maps to column positions by searching for fixed column titles. It then
 * parses each later line with OneRowParse using those positions. Each step returns a Result, and
 * the first bad row stops reading with an error naming its line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CSharpFunctionalExtensions;
using Microsoft.Win32;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    internal class EgissoReferenceConverter
    {
        /// <summary>
        /// Column index for each field, filled from the header by FillFields and read by GetValue;
        /// it lasts as long as the converter instance.
        /// </summary>
        private readonly Dictionary<MszReferenceFields, int> _fieldColumns;

        /// <summary>
        /// Column titles searched for in the header; every MszReferenceFields value needs an entry
        /// here, or the header is rejected.
        /// </summary>
        private readonly Dictionary<MszReferenceFields, string> _fieldNames = new Dictionary<MszReferenceFields, string>
                                                                                   {
                                                                                           {MszReferenceFields.MszGuid, "Идентификатор ЛМСЗ"},
                                                                                           {MszReferenceFields.MszName, "Наименование ЛМСЗ"},
                                                                                           {MszReferenceFields.LocalCatGuid, "Идентификатор локальной категории"},
                                                                                           {MszReferenceFields.LocalCatName, "Наименование локальной категории"}
                                                                                   };

        public EgissoReferenceConverter()
        {
            _fieldColumns = new Dictionary<MszReferenceFields, int>();
        }

        public Result<string> AskReferenceFilePath()
        {
            try
            {
                var openFileDialog = new OpenFileDialog
                                         {
                                                 Title = "Выберите файл со справочником идентификаторов для реестров Егиссо",
                                                 RestoreDirectory = true,
                                                 Filter = "CSV files (*.csv)|*.csv"
                                         };
                // The WPF dialog returns a nullable bool; null and false both mean no file was
                // chosen and give a cancel result.
                var dialogResult = openFileDialog.ShowDialog();
                if (dialogResult != null && dialogResult.Value)
                {
                    return Result.Ok(openFileDialog.FileName);
                }

                return Result.Cancel<string>("Пользователь не указал путь до справочника");
            }
            catch (Exception e)
            {
                return Result.Fail<string>(e.Message, e);
            }
        }

        public Result<List<EgissoReferenceItem>> ReadReference(string filePath)
        {
            try
            {
                var items = new List<EgissoReferenceItem>();
                using (var sr = new StreamReader(filePath, Encoding.GetEncoding(1251)))
                {
                    int rowNumber = 0;
                    while (!sr.EndOfStream)
                    {
                        string row = sr.ReadLine();
                        if (++rowNumber == 1)
                        {
                            var fieldsResult = FillFields(row);
                            if (fieldsResult.IsFailure)
                            {
                                return Result.Fail<List<EgissoReferenceItem>>(fieldsResult.Error);
                            }
                            continue;
                        }
                        // Parsed items are added through OnSuccess, so a failing row adds nothing
                        // before the read stops.
                        var parseItemResult = OneRowParse(row)
                            .OnSuccess(item => items.Add(item))
                            .DecorateFailureString(err => $"Ошибка при обработке строки:{rowNumber}\n{err}");
                        if (parseItemResult.IsFailure)
                        {
                            return Result.Fail<List<EgissoReferenceItem>>(parseItemResult.Error, parseItemResult.ErrObj);
                        }
                    }
                }

                return Result.Ok(items);
            }
            catch (Exception e)
            {
                return Result.Fail<List<EgissoReferenceItem>>(e.Message, e);
            }
        }

        /// <summary>
        /// Splits on every ';' with no quote handling and trims trailing spaces. Only the two GUID
        /// columns are checked, with Guid.TryParse; names may be empty. The GUID text is kept as
        /// written, not normalised. A blank or short row makes GetValue index past the array, and
        /// the catch turns that into a failure for the row.
        /// </summary>
        private Result<EgissoReferenceItem> OneRowParse(string row)
        {
            try
            {
                string[] csvFields = row.Split(';');
                var item = new EgissoReferenceItem
                               {
                                       MszGuid = GetValue(csvFields, MszReferenceFields.MszGuid).TrimEnd(),
                                       MszName = GetValue(csvFields, MszReferenceFields.MszName).TrimEnd(),
                                       LocalCatGuid = GetValue(csvFields, MszReferenceFields.LocalCatGuid).TrimEnd(),
                                       LocalCatName = GetValue(csvFields, MszReferenceFields.LocalCatName).TrimEnd(),
                               };
                if (!Guid.TryParse(item.MszGuid, out _) || !Guid.TryParse(item.LocalCatGuid, out _))
                {
                    return Result.Fail<EgissoReferenceItem>("строка не содержит guid");
                }

                return Result.Ok(item);
            }
            catch (Exception e)
            {
                return Result.Fail<EgissoReferenceItem>(e.Message, e);
            }
        }

        /// <summary>
        /// Requires FillFields to have mapped the field; otherwise the dictionary lookup throws.
        /// </summary>
        private string GetValue(string[] csvFields, MszReferenceFields field)
        {
            return csvFields[_fieldColumns[field]];
        }

        /// <summary>
        /// Needs at least ten columns. For each field not yet mapped, it picks the first header
        /// cell that contains the field's title as a substring. Fields already mapped are skipped,
        /// so a second file read by the same instance keeps the first header's positions.
        /// </summary>
        private Result FillFields(string headerLine)
        {
            try
            {
                string[] csvFields = headerLine.Split(';');
                if (csvFields.Length < 10)
                {
                    return Result.Fail($"Неверное количество столбцов:{csvFields.Length}. Ожидалось минимум:{10}");
                }
                foreach (MszReferenceFields field in Enum.GetValues(typeof(MszReferenceFields)))
                {
                    if (!_fieldColumns.ContainsKey(field))
                    {
                        int columnIndex = 0;
                        if (!_fieldNames.TryGetValue(field, out string fieldName))
                        {
                            return Result.Fail($"Не удалось определить название столбца для:{field}");
                        }
                        foreach (string csvField in csvFields)
                        {
                            if (csvField.Contains(fieldName))
                            {
                                _fieldColumns.Add(field, columnIndex);
                                break;
                            }
                            // Example: with ten cells and no match, the check after the tenth cell
                            // makes columnIndex 10, equal to the length, and the header fails. A
                            // match in the last cell is added before this check runs.
                            if (++columnIndex == csvFields.Length)
                            {
                                return Result.Fail("Не удалось найти столбец:" + fieldName);
                            }
                        }
                    }
                }
                return Result.Ok();
            }
            catch (Exception e)
            {
                return Result.Fail(e.Message, e);
            }
        }
    }
}
