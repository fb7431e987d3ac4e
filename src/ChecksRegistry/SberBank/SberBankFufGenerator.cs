/*
 * Builds a Sber payroll-slip XML file from a registry context. Each context item becomes one slip
 * whose income, deduction and payment rows come from ChecksRegistryItemHelper, filtered by the two
 * registry options. Employee texts and row names are cut to fixed lengths, and each total is
 * summed from the same rows its section lists. The object tree is then written through
 * XmlSerializer in Windows-1251. The instance counts file names across calls, while slip numbering
 * restarts in every file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.ChecksRegistry.SberBank
{
    class SberBankFufGenerator : IChecksRegistryFufGenerator
    {
        private const int DepartmentMaxLength   = 100;
        private const int PositionMaxLength     = 128;
        private const int NuNameMaxLength       = 100;

        /// <summary>
        /// Counts the file names issued by this instance, so every GenerateFileName call gets the
        /// next number; it is not reset between files.
        /// </summary>
        private int npp;

        private int Month { get; }

        public SberBankFufGenerator(int month)
        {
            Month = month;
        }

        public string GenerateFileName()
        {
            // The counter is zero-padded to three digits: the first call gives 001, the twelfth
            // gives 012, and values past 999 simply grow longer.
            const string fileNameFormat = "Payslip_{0}_{1:yyyy.MM.dd}_{2:D3}.xml";
            return string.Format(fileNameFormat, DateTimeHelpers.AbsMonthToDate(Month).ToKMonthString(), DateTime.Now, ++npp);
        }

        public void GenerateFile(string filePath, ChecksRegistryContext checksRegistryContext)
        {
            var fuf = GenerateFuf(checksRegistryContext);
            GenerateFileImpl(filePath, fuf);
        }

        private SberBankFuf GenerateFuf(ChecksRegistryContext context)
        {
            // This local shadows the file-name counter, so slips are numbered 1, 2, 3 in each file
            // no matter how many files were named.
            var npp = 1;

            var result = new SberBankFuf
            {
                Организация = context.OrganizationName,
                ИНН = context.OrganizationInn,
                ПериодНачисленияМесяц = context.Month.ToString("D2"),
                ПериодНачисленияГод = context.Year.ToString(),
                РасчетныйЛист = context.Items
                    .Select(item =>
                    {
                        // Income rows depend on both options, deductions only on IncludeOstDolg,
                        // and payments on neither. Each list is materialised once so that Any, Sum
                        // and Select below work on the same rows without re-running the helper.
                        var incomeRows = ChecksRegistryItemHelper.GetIncomeRows(item,
                            context.RegistryOptions.IncludeOstDolg,
                            context.RegistryOptions.IncludeMnimSum).ToList();
                        var deductionRows = ChecksRegistryItemHelper.GetDeductionRows(item,
                            context.RegistryOptions.IncludeOstDolg).ToList();
                        var payRows = ChecksRegistryItemHelper.GetPayRows(item).ToList();

                        // Text over its limit is cut to the limit and trailing spaces are trimmed:
                        // a 105-character department keeps its first 100 characters, minus any
                        // spaces at the cut. An empty row list yields a null section, which the
                        // serializer omits.
                        return new РасчетныйЛист
                        {
                            Нпп = npp++,
                            Сотрудник = new Сотрудник
                            {
                                ФИО                 = item.PersonData.Fio,
                                НомерЛицевогоСчета  = item.PersonData.Account,
                                ТабельныйНомер      = item.PersonData.Tn,
                                Подразделение       = item.PersonData.Department .Length > DepartmentMaxLength
                                    ? item.PersonData.Department.Substring(0, DepartmentMaxLength).TrimEnd()
                                    : item.PersonData.Department,
                                Должность           = item.PersonData.Position   .Length > PositionMaxLength
                                    ? item.PersonData.Position.Substring(0, PositionMaxLength).TrimEnd()
                                    : item.PersonData.Position,
                            },
                            Начисления = incomeRows.Any()
                                ? new Начисления
                                {
                                    Всего = incomeRows.Sum(p => p.Summ).ToStringF2(),
                                    Начисление = incomeRows.Select(row => new Элемент
                                    {
                                        Вид         = GetNuName(row),
                                        Описание    = GetDescription(row),
                                        Сумма       = row.Summ.ToStringF2(),
                                    }).ToArray()
                                }
                                : null,
                            Удержания = deductionRows.Any()
                                ?  new Удержания
                                {
                                    Всего = deductionRows.Sum(p => p.Summ).ToStringF2(),
                                    Удержание = deductionRows.Select(row => new Элемент
                                    {
                                        Вид         = GetNuName(row),
                                        Описание    = GetDescription(row),
                                        Сумма       = row.Summ.ToStringF2(),
                                    }).ToArray()
                                }
                                : null,
                            Выплаты = payRows.Any()
                                ?  new Выплаты
                                {
                                    Всего = payRows.Sum(p => p.Summ).ToStringF2(),
                                    Выплачено = payRows.Select(row => new Элемент
                                    {
                                        Вид         = GetNuName(row),
                                        Описание    = GetDescription(row),
                                        Сумма       = row.Summ.ToStringF2(),
                                    }).ToArray()
                                }
                                : null,
                        };
                    })
                    .ToArray()
            };

            return result;
        }

        /// <summary>
        /// Names up to 100 characters pass unchanged. Longer ones keep the first 100 with trailing
        /// spaces trimmed, so the result may be shorter than 100.
        /// </summary>
        private static string GetNuName(IChecksRegistryCheckRow row)
        {
            return row.Name.Length <= NuNameMaxLength
                ? row.Name
                : row.Name.Substring(0, NuNameMaxLength).TrimEnd();
        }

        /// <summary>
        /// Only a nonzero Rv produces a description, written as the рв prefix plus the value.
        /// Otherwise the result is null, so the Описание attribute is left out.
        /// </summary>
        private static string GetDescription(IChecksRegistryCheckRow row)
        {
            return !row.Rv.IsEqualToZero() ? $"рв: {row.Rv}" : null;
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file at the path. The Windows-1251 code page set
        /// on the writer decides how the Cyrillic element names and texts are encoded.
        /// </summary>
        private void GenerateFileImpl(string path, SberBankFuf fuf)
        {
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (var writer = XmlWriter.Create(fs, new XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding(1251) }))
            {
                var serializer = new XmlSerializer(typeof(SberBankFuf));
                serializer.Serialize(writer, fuf);
            }
        }
    }
}
