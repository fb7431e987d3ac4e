/*
 * Finds a slip workbook template and describes its layout: the slip's cell area, the columns of
 * the income and deduction blocks, and a font-size factor. For Check201 all positions come from
 * named ranges in the sheet. Other types use a fixed 33-by-21 area starting at cell 1,1 with fixed
 * column numbers. SetColumnWith sizes a name column so that it and the columns up to its period
 * column add up to the requested width.
 */
using System.IO;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
    internal class TemplateSetup
    {
        private readonly IWorksheet _wsh;
        private readonly CheckType _checkType;

        /// <summary>
        /// For types other than Check201, the range is rebuilt from the stored position and size on
        /// every read.
        /// </summary>
        public IRange KvitokRange
        {
            get
            {
                return _checkType == CheckType.Check201
                           ? _wsh.Range("Квиток")
                           : _wsh.Range(FirstRow, FirstColumn, LastRow, LastColumn);
            }
        }

        public int FirstRow { get; set; }
        public int FirstColumn { get; set; }
        public int RowCount { get; set; }
        private int ColumnCount { get; set; }

        /// <summary>
        /// The end is inclusive, so first row 1 with 33 rows gives last row 33.
        /// </summary>
        public int LastRow
        {
            get { return FirstRow + RowCount - 1; }
        }

        public int LastColumn
        {
            get { return FirstColumn + ColumnCount - 1; }
        }

        public int NuNameColumnN { get; }
        public int PeriodColumnN { get; }
        public int RvColumnN { get; }
        public int SummColumnN { get; }

        public int NuNameColumnU { get; }
        public int PeriodColumnU { get; }
        public int SummColumnU { get; }

        public int TabelColumn { get; }


        /// <summary>
        /// Tries the user_ copy as named, then with .xlsx, then with .xlt, and finally the plain
        /// name; only a missing plain file throws FileNotFoundException. For example, "k.xls" is
        /// tried as user_k.xls, user_k.xlsx, user_k.xlt and then k.xls.
        /// </summary>
        public static string GetTemplatePath(string templateName, IOptions options)
        {
            string kvitokPath = Path.Combine(OptionsHelpers.GetZplPathForLS(options), "T_KVITOK");
            string templatePath = Path.Combine(kvitokPath, "user_" + templateName);

            if (File.Exists(templatePath))
                return templatePath;

            templatePath = Path.ChangeExtension(templatePath, ".xlsx");
            if (File.Exists(templatePath))
                return templatePath;

            templatePath = Path.ChangeExtension(templatePath, ".xlt");
            if (File.Exists(templatePath))
                return templatePath;

            templatePath = Path.Combine(kvitokPath, templateName);
            if (!File.Exists(templatePath))
                throw new FileNotFoundException("Не найден шаблон для печати квитка", templatePath);

            return templatePath;
        }

        /// <summary>
        /// The name column gets the requested length minus the widths of the columns between it and
        /// its period column. For example, length 40 with two 5-wide columns in between gives 30.
        /// Any other column number is left unchanged.
        /// </summary>
        public void SetColumnWith(IWorksheet wsh, int column, int length)
        {
            if (column == NuNameColumnN)
            {
                double width = 0;
                for (int i = NuNameColumnN + 1; i < PeriodColumnN; i++)
                    width += wsh.Column(i).ColumnWidth;
                wsh.Column(column).ColumnWidth = length - width;
                return;
            }
            if (column == NuNameColumnU)
            {
                double width = 0;
                for (int i = NuNameColumnU + 1; i < PeriodColumnU; i++)
                    width += wsh.Column(i).ColumnWidth;
                wsh.Column(column).ColumnWidth = length - width;
            }
        }

        /// <summary>
        /// Maps the font size read from cell 1,1 to a factor: 8 gives 1.7, 11 gives 1.06, and sizes
        /// outside 8 to 11 give 1.
        /// </summary>
        public double FontSizeKoef
        {
            get
            {
                switch (FontSize)
                {
                    case 8:
                        return 1.7;
                    case 9:
                        return 1.5;
                    case 10:
                        return 1.25;
                    case 11:
                        return 1.06;
                    default:
                        return 1;
                }
            }
        }

        public int HeightOneRow = 12;
        private int FontSize { get; set; } = 10;

        public TemplateSetup(IWorksheet wsh, CheckType checkType)
        {
            _wsh = wsh;
            _checkType = checkType;
            // The font size is truncated to an int, so 10.5 counts as 10 in FontSizeKoef.
            FontSize = (int)wsh.Cell(1,1).Font.Size;

            if (_checkType == CheckType.Check201)
            {
                // For Check201 the named ranges must exist in the sheet: the slip range supplies
                // the position and size, and the other named ranges supply the column numbers.
                FirstRow = KvitokRange.FirstRow;
                FirstColumn = KvitokRange.FirstColumn;
                RowCount = KvitokRange.RowsCount;
                ColumnCount = KvitokRange.ColumnsCount;

                NuNameColumnN = wsh.Range("Начисления_Вид").FirstColumn;
                PeriodColumnN = wsh.Range("Начисления_Период").FirstColumn;
                RvColumnN = wsh.Range("Начисления_Рв").FirstColumn;
                SummColumnN = wsh.Range("Начисления_Сумма").FirstColumn;

                NuNameColumnU = wsh.Range("Удержания_Вид").FirstColumn;
                PeriodColumnU = wsh.Range("Удержания_Период").FirstColumn;
                SummColumnU = wsh.Range("Удержания_Сумма").FirstColumn;

                TabelColumn = wsh.Range("Табель_значение").FirstColumn;
            }
            else
            {
                FirstRow = 1;
                FirstColumn = 1;
                RowCount = 33;
                ColumnCount = 21;

                NuNameColumnN = 1;
                PeriodColumnN = 5;
                RvColumnN = 7;
                SummColumnN = 10;

                NuNameColumnU = 13;
                PeriodColumnU = 17;
                SummColumnU = 19;
            }
        }
    }
}
