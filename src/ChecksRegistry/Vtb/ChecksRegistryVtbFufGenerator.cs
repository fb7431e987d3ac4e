/*
 * Builds a payslip registry for one month and writes it as indented UTF-8 XML. GenerateFuf maps
 * the context to a ChecksRegistryVtbFuf object graph, with one OneCheck per context item carrying
 * the employee's data and their income, deduction and payment rows. GenerateFile serializes that
 * graph with XmlSerializer through FirstLowerXmlTextWriter, which lowercases the first letter of
 * every element and attribute name. GenerateFileName is independent of the file content and uses a
 * per-instance counter.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.ChecksRegistry.Vtb
{
    internal class ChecksRegistryVtbFufGenerator : IChecksRegistryFufGenerator
    {
        public ChecksRegistryVtbFufGenerator([NotNull] string organizationInn)
        {
            OrganizationInn = organizationInn;
        }

        [NotNull]
        private string OrganizationInn { get; }

        public string GenerateFileName()
        {
            // npp is incremented before use, so the first name from an instance ends in _01 and
            // the next in _02; past 99, the D2 format widens to three digits. The date part is
            // today's date as day, month and four-digit year.
            return string.Format("PAYSLIP_{0}_{1:ddMMyyyy}_{2:D2}.xml", OrganizationInn, DateTime.Now, ++npp);
        }

        public void GenerateFile([NotNull] string filePath, [NotNull] ChecksRegistryContext checksRegistryContext)
        {
            // FileMode.Create replaces any existing file at filePath.
            using(var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                var objectToSerialize = GenerateFuf(checksRegistryContext);

                var xmlSerializer = new XmlSerializer(typeof(ChecksRegistryVtbFuf));
                var firstLowerTextWriter = new FirstLowerXmlTextWriter(fileStream, Encoding.UTF8) {Formatting = Formatting.Indented};

                xmlSerializer.Serialize(firstLowerTextWriter, objectToSerialize);
            }
        }

        [NotNull]
        private ChecksRegistryVtbFuf GenerateFuf([NotNull] ChecksRegistryContext context)
        {
            // Both bounds come from the same selected month, as its first and last day in
            // yyyy-MM-dd form. They are shared by every check and by every accrual and deduction,
            // while payments carry no dates.
            var startDate = DateTimeHelpers.AbsMonthToDate(context.RegistryOptions.SelectedMonth).ToFirstDayInMonth().ToString("yyyy-MM-dd");
            var endDate = DateTimeHelpers.AbsMonthToDate(context.RegistryOptions.SelectedMonth).ToLastDayInMonth().ToString("yyyy-MM-dd");
            return new ChecksRegistryVtbFuf
                {
                    CompanyInfo = new CompanyInfo {Inn = context.OrganizationInn},
                    CheckList = new CheckList
                        {
                            Checks = context.Items.Select(item =>
                                {
                                    // IncludeOstDolg affects both income and deduction rows, but
                                    // IncludeMnimSum affects only income rows. Each list is
                                    // materialized once because it is enumerated by both Any and
                                    // Select.
                                    var incomeRows = ChecksRegistryItemHelper.GetIncomeRows(item, context.RegistryOptions.IncludeOstDolg, context.RegistryOptions.IncludeMnimSum).ToList();
                                    var deductionRows = ChecksRegistryItemHelper.GetDeductionRows(item, context.RegistryOptions.IncludeOstDolg).ToList();
                                    var paymentRows = ChecksRegistryItemHelper.GetPayRows(item).ToList();

                                    // An empty row list gives null instead of an empty wrapper,
                                    // and XmlSerializer omits null members, so a check with no
                                    // deductions has no deduction element at all.
                                    return new OneCheck
                                        {
                                            StartDate = startDate, EndDate = endDate,
                                            Employee = new Employee
                                                {
                                                    LastName = item.PersonData.LastName,
                                                    FirstName = item.PersonData.FirstName,
                                                    SecondName = item.PersonData.SecondName,
                                                    AccountNumber = item.PersonData.Account,
                                                    Department = item.PersonData.Department,
                                                    Position = item.PersonData.Position,
                                                    Salary = item.PersonData.Salary.ToStringF2()
                                                },
                                            IncomeRows = incomeRows.Any() ? new IncomeRows
                                                {
                                                    AccrualList = incomeRows.Select(row => new Accrual
                                                        {
                                                            Amount = row.Summ.ToStringF2(), Description = row.Name,
                                                            StartDate = startDate, EndDate = endDate
                                                        }).ToArray()
                                                } : null,
                                            DeductionRows = deductionRows.Any() ? new DeductionRows
                                                {
                                                    DeductionList = deductionRows.Select(row => new Deduction
                                                        {
                                                            Amount = row.Summ.ToStringF2(), Description = row.Name,
                                                            StartDate = startDate, EndDate = endDate
                                                        }).ToArray()
                                                } : null,
                                            PaymentRows = paymentRows.Any() ? new PaymentRows
                                                {
                                                    PaymentList = paymentRows.Select(row => new Payment
                                                        {
                                                            Amount = row.Summ.ToStringF2(), Description = row.Name
                                                        }).ToArray()
                                                } : null
                                        };
                                }).ToArray()
                        }
                };
        }

        /// <summary>
        /// Lives as long as the generator instance, so numbering restarts at 1 with each new
        /// instance.
        /// </summary>
        private int npp;
    }
}
