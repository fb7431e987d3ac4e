// Stand-in for the KZ host's PvsoPrinter (TelnoVik.KZ.Fss.Pvso): prints the claims of a PVSO file through the host's
// Excel wrapper, one sheet per claim listing its fields, from the template PvsoClaims.xlt in Parameters.XltPath when
// it is there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Fss.Pvso.ComVisibleData;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class PvsoPrinter
    {
        public const string ClaimsTemplateName = "PvsoClaims.xlt";

        // The address parts, by the names of MakeAddressStr's parameters (a settlement may be named COLONY or SETTLEMENT).
        private static readonly string[] AddressParts =
            { "INDEX", "REGION", "DISTRICT", "CITY", "COLONY", "SETTLEMENT", "STREET", "HOUSE", "BUILDING", "FLAT", "COUNTRY" };

        private readonly IOfficeService _office;

        public PvsoPrinter(IOfficeService office)
        {
            _office = office;
        }

        public PvsoPrinterParameters Parameters { get; } = new PvsoPrinterParameters();

        /// <summary>
        /// Prints every claim of the rowset on a sheet of its own; the extra row of the same number (1-based, row 0 is
        /// unused) is printed after the claim's fields.
        /// </summary>
        public Result PrintClaims(PvsoRowset rowset, IPvsoExtraRowset extraRowset)
        {
            if (rowset == null || rowset.Rows.Count == 0)
                return Result.Fail("Нет заявлений для печати.");
            var template = Path.Combine(Parameters.XltPath ?? "", ClaimsTemplateName);
            try
            {
                using (var writer = new PvsoBookWriter(_office, File.Exists(template) ? template : null, "Заявления ПВСО", Parameters.MaxWorksheetCount))
                {
                    for (var i = 1; i <= rowset.Rows.Count; i++)
                    {
                        writer.NextSheet("ИЗ " + i, "Заявление № " + i);
                        foreach (var field in rowset.Rows[i - 1].Fields)
                            PrintField(writer, field, "");
                        var extraRows = extraRowset?.ExtraRows;
                        if (extraRows != null && i < extraRows.Count && extraRows[i] != null)
                        {
                            var extra = extraRows[i];
                            if (!Parameters.CanRemoveUnusedRows || !string.IsNullOrWhiteSpace(extra.Value))
                                writer.Line(extra.Name, extra.Value);
                        }
                        if (!Parameters.NotPrintDate)
                            writer.Line("Дата печати", DateTime.Now.ToString("dd.MM.yyyy"));
                    }
                }
            }
            catch (Exception ex)
            {
                return Result.Fail("Ошибка печати заявлений: " + ex.Message, ex);
            }
            return Result.Ok();
        }

        private void PrintField(PvsoBookWriter writer, PvsoField field, string prefix)
        {
            var name = prefix + field.Name;
            if (Parameters.CanRemoveAllRemarks && field.Name.IndexOf("REMARK", StringComparison.OrdinalIgnoreCase) >= 0)
                return;
            if (field.Children.Count > 0)
            {
                if (Parameters.MakeAddressStr != null && field.Children.All(c => AddressParts.Contains(c.Name.ToUpperInvariant())))
                {
                    PrintValue(writer, name, MakeAddress(field));
                    return;
                }
                foreach (var child in field.Children)
                    PrintField(writer, child, name + "/");
                return;
            }
            var value = field.Value;
            if (IsDocType(field.Name))
                value = DocTypeName(value);
            PrintValue(writer, name, value);
        }

        private void PrintValue(PvsoBookWriter writer, string name, string value)
        {
            if (Parameters.CanRemoveUnusedRows && string.IsNullOrWhiteSpace(value))
                return;
            writer.Line(name, value);
        }

        private string MakeAddress(PvsoField address)
        {
            string Part(params string[] names) =>
                address.Children.FirstOrDefault(c => names.Contains(c.Name.ToUpperInvariant()))?.Value ?? "";
            int index;
            int.TryParse(PvsoFormat.Digits(Part("INDEX")), out index);
            return Parameters.MakeAddressStr(index, Part("REGION"), Part("DISTRICT"), Part("CITY"), Part("COLONY", "SETTLEMENT"),
                Part("STREET"), Part("HOUSE"), Part("BUILDING"), Part("FLAT"), Part("COUNTRY"));
        }

        private static bool IsDocType(string fieldName)
        {
            var upper = fieldName.ToUpperInvariant();
            return upper.Contains("DOC_TYPE") || upper.Contains("TYPE_DOC") || upper.Contains("DOCTYPE");
        }

        /// <summary>The name of a document type code from Parameters.TypeDocs, or the code itself when it is not there.</summary>
        private string DocTypeName(string code)
        {
            if (Parameters.TypeDocs == null || string.IsNullOrWhiteSpace(code))
                return code;
            foreach (DictionaryEntry entry in Parameters.TypeDocs)
                if (string.Equals(Convert.ToString(entry.Key).Trim(), code.Trim(), StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(entry.Value);
            return code;
        }
    }

    public class PvsoPrinterParameters
    {
        /// <summary>The folder of the print templates.</summary>
        public string XltPath { get; set; }

        /// <summary>The most sheets in one workbook; the claims after them go into the next workbook.</summary>
        public int MaxWorksheetCount { get; set; } = 200;

        /// <summary>Fields without a value are not printed.</summary>
        public bool CanRemoveUnusedRows { get; set; }

        /// <summary>Remark fields (names holding REMARK) are not printed.</summary>
        public bool CanRemoveAllRemarks { get; set; }

        /// <summary>The print date is not printed.</summary>
        public bool NotPrintDate { get; set; }

        /// <summary>Document type code -> name (any key and value types; compared as text).</summary>
        public IDictionary TypeDocs { get; set; }

        /// <summary>Makes an address line from its parts: index, region, district, city, settlement, street, house, building, flat, country.</summary>
        public Func<int, string, string, string, string, string, string, string, string, string, string> MakeAddressStr { get; set; }
    }
}
