/*
 * Fills an existing form workbook from an XML export and then shows the workbook. Initial stores
 * the parameters, builds an office service from the application options, opens the workbook and
 * runs CreateDocument. CreateDocument walks the XML root's direct children and sends TITLE nodes
 * to sheet 1 and F4INFO nodes to sheets 2, 4, 5 and 8. XmlAddOrReplace decides whether imported
 * numbers are added to what the cells already hold or overwrite them; mode 2 also clears the
 * payment order rows and writes the rate cells. AbsMesEnd compared with ThirdQuarter2017Begin
 * switches on a few extra cells.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using KZClasses;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class XmlReceiver
    {
        /// <summary>
        /// AbsMesEnd at or above this value enables the extra cells AQ15 and CU15 on sheet 4 and
        /// DH29 on sheet 1.
        /// </summary>
        private const int ThirdQuarter2017Begin = 355; // начало 3 квартала 2017 в абс. месяцах работы программы

        /// <summary>
        /// Set by Initial from the Params argument and read by every fill method, so Initial must
        /// run before any of them.
        /// </summary>
        private ParamsFss4 _param;
        /// <summary>
        /// Created in Initial and used there only to open the workbook.
        /// </summary>
        private IOfficeService _office;

        /// <summary>
        /// Params must be a ParamsFss4 or the cast throws. The workbook is filled completely before
        /// ShowDocument runs, and it is disposed when the using block ends.
        /// </summary>
        public void Initial(string fullFileName, object Params)
        {
            // Used only as the source of the options service that configures the office service.
            KZApp Application = new KZApp(true);
            _param = (ParamsFss4)Params;

            Core.IOptions options = ((Core.IKZ)Application).GetService<Core.IOptions>();
            _office = OfficeHelper.CreateOfficeService(options, null);

            using (IWorkbook book = _office.OpenWorkbook(fullFileName))
            {
                CreateDocument(book);
                ShowDocument(book);
            }
        }

        private void CreateDocument(IWorkbook book)
        {
            // The XML path comes from the parameters, not from fullFileName. Matching on node
            // names is exact and case-sensitive, and only direct children of the root are checked.
            // Each matching node is processed in document order, so two F4INFO nodes in add mode
            // would add their values twice.
            XmlDocument doc = new XmlDocument();
            doc.Load(_param.XmlFileName);
            XmlNodeList nodeList = doc.DocumentElement.ChildNodes;
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList.Item(i).Name == "TITLE")
                {
                    Title(book, nodeList.Item(i));
                }
                if (nodeList.Item(i).Name == "F4INFO")
                {
                    PrintF4Info(book, nodeList.Item(i));
                }
            }
        }

        private void PrintF4Info(IWorkbook book, XmlNode xmlF4Info)
        {
            // Tabl3 and Tabl4 both write to sheet 5, on separate row ranges.
            PrintBase(book, xmlF4Info);
            PrintTabl2(book, xmlF4Info);
            PrintTabl3(book, xmlF4Info);
            PrintTabl4(book, xmlF4Info);

            PrintPlatPor(book, xmlF4Info);
        }

        private void PrintBase(IWorkbook book, XmlNode xmlF4Info)
        {
            // Sheet 2. Row 17 is written first because PrintBase needs its parsed values when it
            // writes row 16.
            IWorksheet worksheet = book.GetWorksheet(2);
            XmlAttributeCollection xmlAttributes = xmlF4Info.Attributes;
            double c1 = PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("NC")), worksheet, "BC17");
            double c2 = PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("NC1")), worksheet, "BQ17");
            double c3 = PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("NC2")), worksheet, "CE17");
            double c4 = PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("NC3")), worksheet, "CS17");
            // Each row-16 cell gets its own attribute plus the raw row-17 value. For example, NC =
            // 10 and T1R3C2 = 100 put 10 in BC17 and 110 in BC16 in replace mode; in add mode both
            // cells also keep what they held before.
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T1R3C2")), worksheet, "BC16", c1);
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("C1")), worksheet, "BQ16", c2);
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("C2")), worksheet, "CE16", c3);
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("C3")), worksheet, "CS16", c4);
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T1R5C2")), worksheet, "BC19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("I1")), worksheet, "BQ19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("I2")), worksheet, "CE19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("I3")), worksheet, "CS19");
            // These rate cells are written only in replace mode. RATE_MIS goes straight to
            // double.Parse, so in this mode it must be present and numeric with a dot decimal
            // separator.
            if (_param.XmlAddOrReplace == 2)
            {
                worksheet.SetCellValue("BC20", double.Parse(GetAttribute(xmlAttributes.GetNamedItem("RATE_MIS")), System.Globalization.CultureInfo.InvariantCulture));
                worksheet.SetCellValue("BC21", GetAttribute(xmlAttributes.GetNamedItem("RATE_DEC")).ToInt());
                worksheet.SetCellValue("BC22", GetAttribute(xmlAttributes.GetNamedItem("RATE_INC")).ToInt());
                worksheet.SetCellValue("BC23", GetAttribute(xmlAttributes.GetNamedItem("INC_DATE")));
            }
        }

        private void PrintTabl2(IWorkbook book, XmlNode xmlF4Info)
        {
            // Sheet 4. AQ15 and CU15 are written only from the period marked by
            // ThirdQuarter2017Begin onward.
            IWorksheet worksheet = book.GetWorksheet(4);
            XmlAttributeCollection xmlAttributes = xmlF4Info.Attributes;
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R1C1")), worksheet, "AQ12");
            if (_param.AbsMesEnd >= ThirdQuarter2017Begin)
                PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R41C1")), worksheet, "AQ15");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R3C1")), worksheet, "AA17");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R5C1")), worksheet, "AA19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R6C1")), worksheet, "AA20");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R7C1")), worksheet, "AA21");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R9C1")), worksheet, "AQ22");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R13C1")), worksheet, "AQ23");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R11C1")), worksheet, "AQ24");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R16C1")), worksheet, "AQ26");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R17C61")), worksheet, "AQ29");

            // CU13 holds T7R19C1 minus T7R40C1. For example, 500 and 120 give 380, and in add mode
            // the current CU13 is added on top. Because CU13 is set directly, it is written even
            // when both attributes are missing, in which case the result is 0 or the old value.
            double d2 = GetNumFromString(GetAttribute(xmlAttributes.GetNamedItem("T7R19C1")));
            double c2 = GetNumFromString(GetAttribute(xmlAttributes.GetNamedItem("T7R40C1")));
            double d = d2 - c2;
            if (_param.XmlAddOrReplace == 1)
                d = d + GetNumFromExcel(worksheet, "CU13");
            worksheet.SetCellValue("CU13", d);
            // CU14 receives T7R40C1 itself, the amount that was subtracted for CU13.
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R40C1")), worksheet, "CU14");
            if (_param.AbsMesEnd >= ThirdQuarter2017Begin)
                PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R42C1")), worksheet, "CU15");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R21C1")), worksheet, "CE17");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R23C1")), worksheet, "CE19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R24C1")), worksheet, "CE20");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R25C1")), worksheet, "CE21");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R27C1")), worksheet, "CE23");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R38C1")), worksheet, "CU34");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T7R35C1")), worksheet, "CU37");
        }

        private void PrintTabl3(IWorkbook book, XmlNode xmlF4Info)
        {
            // Sheet 5. Attributes ending in C1 go to column BM and those ending in C2 go to column
            // CI on the same row.
            IWorksheet worksheet = book.GetWorksheet(5);
            XmlAttributeCollection xmlAttributes = xmlF4Info.Attributes;
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R3C1")), worksheet, "BM12");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R3C2")), worksheet, "CI12");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R13C1")), worksheet, "BM13");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R13C2")), worksheet, "CI13");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R4C1")), worksheet, "BM15");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R4C2")), worksheet, "CI15");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R8C1")), worksheet, "BM16");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R8C2")), worksheet, "CI16");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R14C1")), worksheet, "BM17");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R14C2")), worksheet, "CI17");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R9C1")), worksheet, "BM19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R9C2")), worksheet, "CI19");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R5C1")), worksheet, "BM20");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R5C2")), worksheet, "CI20");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R6C1")), worksheet, "BM21");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R6C2")), worksheet, "CI21");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R10C2")), worksheet, "CI23");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("T6R11C2")), worksheet, "CI25");
        }

        private void PrintTabl4(IWorkbook book, XmlNode xmlF4Info)
        {
            // Sheet 5 again, in the rows below the PrintTabl3 block. M4 is not read.
            IWorksheet worksheet = book.GetWorksheet(5);
            XmlAttributeCollection xmlAttributes = xmlF4Info.Attributes;
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("M1")), worksheet, "BM33");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("M2")), worksheet, "BM35");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("M3")), worksheet, "BM36");
            PutDoubleToExcel(GetAttribute(xmlAttributes.GetNamedItem("M5")), worksheet, "BM38");
        }

        private void PrintPlatPor(IWorkbook book, XmlNode xmlF4Info)
        {
            // Sheet 8 rows 10 to 140 hold the payment orders. A row counts as used while its
            // column D reads as a nonzero number.
            IWorksheet worksheet = book.GetWorksheet(8);
            int sheetRow = 0;
            // In replace mode, used rows are blanked from row 10 down to the first unused one, so
            // the search below then starts at row 10.
            if (_param.XmlAddOrReplace == 2)
            {
                for (int i = 10; i < 141; i++)
                {
                    object o = worksheet.Range("D" + i.ToString()).Value;
                    int N = (o == null) ? 0 : o.ToString().ToInt();
                    if (N == 0)
                    {
                        break;
                    }
                    worksheet.SetCellValue("A" + i.ToString(), "");
                    worksheet.SetCellValue("B" + i.ToString(), "");
                    worksheet.SetCellValue("C" + i.ToString(), 0);
                    worksheet.SetCellValue("D" + i.ToString(), 0);
                }
            }
            // Finds the first unused row. If all 131 rows are used, sheetRow stays 0 and no
            // payment orders are written.
            for (int i = 10; i < 141; i++)
            {
                object o = worksheet.Range("D" + i.ToString()).Value;
                int N = (o == null) ? 0 : o.ToString().ToInt();
                if (N == 0)
                {
                    sheetRow = i;
                    break;
                }
            }
            if (sheetRow > 0)
            {
                XmlNodeList nodeList = xmlF4Info.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // Each PAYM_ORDER child is written on the next row in XML order, so in add
                    // mode new orders follow the existing ones.
                    if (nodeList.Item(i).Name == "PAYM_ORDER")
                    {
                        XmlAttributeCollection xmlAttributes = nodeList.Item(i).Attributes;
                        string Dat = GetAttribute(xmlAttributes.GetNamedItem("DT"));
                        // DT is read at fixed offsets: year at 0 to 3, month at 5 and 6, day at 8
                        // and 9. So yyyy-mm-dd becomes dd.mm.yyyy whatever the separators are, and
                        // DT must have at least ten characters.
                        Dat = Dat.Substring(8, 2) + "." + Dat.Substring(5, 2) + "." + Dat.Substring(0, 4);

                        worksheet.SetCellValue("A" + sheetRow.ToString(), Dat);
                        worksheet.SetCellValue("B" + sheetRow.ToString(), GetAttribute(xmlAttributes.GetNamedItem("NUM")));
                        worksheet.SetCellValue("C" + sheetRow.ToString(), double.Parse(GetAttribute(xmlAttributes.GetNamedItem("SUM")), System.Globalization.CultureInfo.InvariantCulture));
                        // Characters 3 and 4 of the reformatted date are the month, so column D
                        // gets the month number. A nonzero month also marks the row as used for
                        // the next search.
                        worksheet.SetCellValue("D" + sheetRow.ToString(), Dat.Substring(3, 2).ToInt());
                        sheetRow++;
                    }
                }
            }
        }

        private void Title(IWorkbook book, XmlNode xmlTitle)
        {
            // The three headcounts share the column list sT1R1C2 and go to rows 47, 49 and 51 of
            // sheet 1. The organisation details are copied only when XmlDataOrg is 1.
            IWorksheet worksheet = book.GetWorksheet(1);
            XmlAttributeCollection xmlAttributes = xmlTitle.Attributes;
            string[] sT1R1C2 = new string[] { "AK", "AN", "AQ", "AT", "AW", "AZ" };
            AttrChislRab(xmlAttributes.GetNamedItem("T1R1C2"), worksheet, sT1R1C2);
            AttrChislInv(xmlAttributes.GetNamedItem("T1R4C2"), worksheet, sT1R1C2);
            AttrChislVrd(xmlAttributes.GetNamedItem("T1R6C2"), worksheet, sT1R1C2);

            if (_param.XmlDataOrg == 1)
            {
                PrintOrgData(book, worksheet, xmlAttributes);
            }
        }

        private void PrintOrgData(IWorkbook book, IWorksheet sheet, XmlAttributeCollection attributes)
        {

            // регистрационный номер страхователя
            string[] aReg = new string[] { "AC", "AF", "AI", "AL", "AO", "AR", "AU", "AX", "BA", "BD" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("REG_NUM")), 10, aReg);
            // регистрационный номер в ПФР
            string[] aKPS = new string[] { "AC", "AF", "AI", "AL", "AO" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("KPS_NUM")), 12, aKPS);
            // CRE_DATE is reformatted with the same fixed offsets as DT in PrintPlatPor, so it
            // must have at least ten characters.
            string StrDat = GetAttribute(attributes.GetNamedItem("CRE_DATE"));
            string Dat = StrDat.Substring(8, 2) + "." + StrDat.Substring(5, 2) + "." + StrDat.Substring(0, 4);
            string[] sReg = new string[] { "AB", "AE", "AH", "AK", "AN", "AQ", "AT", "AW", "AZ", "BC" };
            // дата представления формы
            for (int i = 1; i <= 6; i++)
            {
                // Sheet 1 gets the date spread across the sReg columns on row 64; sheets 2 to 6
                // each get it in a single cell.
                var _worksheet = book.GetWorksheet(i);
                if (i == 1)
                    _worksheet.PutStringToCellArray(Dat, 64, sReg);
                if (i == 2)
                    _worksheet.SetCellValue("BS38", Dat);
                if (i == 3)
                    _worksheet.SetCellValue("CV29", Dat);
                if (i == 4)
                    _worksheet.SetCellValue("BS44", Dat);
                if (i == 5)
                    _worksheet.SetCellValue("BS46", Dat);
                if (i == 6)
                    _worksheet.SetCellValue("BS29", Dat);
            }

            // номер отчетного периода
            string[] aOtchPer = new string[] { "BR", "BU" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("QUART_NUM")), 19, aOtchPer);
            //отчетный год
            string[] aOtchGod = new string[] { "DB", "DE", "DH", "DK" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("YEAR_NUM")), 19, aOtchGod);
            // номер корректировки 
            string[] aNumCorr = new string[] { "Z", "AC", "AF" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("NumCorr")), 19, aNumCorr);
            // номер дополнения 
            string[] aNumDot = new string[] { "CA", "CD" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("NumDot")), 19, aNumDot);
            // идентификационный номер налогоплательщика
            string[] aInn = new string[] { "V", "Y", "AB", "AE", "AH", "AK", "AN", "AQ", "AT", "AW", "AZ", "BC" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("INN")), 26, aInn);
            // код причины постановки на учет (КПП)
            string[] aKp = new string[] { "V", "Y", "AB", "AE", "AH", "AK", "AN", "AQ", "AT" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("KPP")), 28, aKp);
            // основной государственный регистрационный номер ОГРН
            string[] aOgrn = new string[] { "V", "Y", "AB", "AE", "AH", "AK", "AN", "AQ", "AT", "AW", "AZ", "BC", "BF", "BI", "BL" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("OGRN")), 30, aOgrn);
            // ТЕЛЕФОН
            string[] aTel = new string[] { "V", "Y", "AB", "AE", "AH", "AK", "AN", "AQ", "AT", "AW", "AZ", "BC" , "BF", "BI", "BL" };
            sheet.PutStringToCellArray(GetAttribute(attributes.GetNamedItem("PHONE")), 32, aTel);
            // полное наименование
            sheet.SetCellValue("A23", GetAttribute(attributes.GetNamedItem("NAME")));

            string okved = GetAttribute(attributes.GetNamedItem("OKVED"));
            // The code is split into two-character groups at offsets 0, 3 and 6, skipping the
            // separators. For 12.34.56, 12, 34 and 56 are written. A shorter last group is written
            // as it is: 01.1 gives 01 and 1.
            if (okved.Length > 0)
            {
                sheet.PutStringToCellArray(okved.SafeSubstring(0, 2), 26, new string[] { "CM", "CP" });
            }
            if (okved.Length > 3)
            {
                sheet.PutStringToCellArray(okved.SafeSubstring(3, 2), 26, new string[] { "CV", "CY" });
            }
            if (okved.Length > 6)
            {
                sheet.PutStringToCellArray(okved.SafeSubstring(6, 2), 26, new string[] { "DE", "DH" });
            }
            
            // A non-empty CADDR goes to P37 and the listed address cells are blanked. An empty
            // CADDR leaves all of them as they were.
            string CADDR = GetAttribute(attributes.GetNamedItem("CADDR"));
            if (CADDR.Length > 0)
            {
                sheet.SetCellValue("P37", CADDR);
                string[] aCity = new string[] { "P35", "P42", "P41", "P43", "P45", "BE45", "CS45", "CQ37", "CQ42", "CQ41", "CQ43" };
                for (int i = 0; i < aCity.Length; i++)
                {
                    sheet.SetCellValue(aCity[i], "");
                }
            }

            // представитель страхователя
            sheet.SetCellValue("O57", GetAttribute(attributes.GetNamedItem("Upoln")));

            // руководитель страхователя 
            sheet.SetCellValue("A60", GetAttribute(attributes.GetNamedItem("CEO")));

            // 3 квартал 2017
            if (_param.AbsMesEnd >= ThirdQuarter2017Begin)
            {
                // Written only when AbsMesEnd reaches ThirdQuarter2017Begin.
                sheet.SetCellValue("DH29", GetAttribute(attributes.GetNamedItem("BO_IF")));
            }
        }

        /// <summary>
        /// The Rab, Inv and Vrd variants differ only in their target row: 47, 49 and 51. A missing
        /// attribute leaves that row untouched.
        /// </summary>
        private void AttrChislRab(XmlNode attr, IWorksheet sheet, string[] cells)
        {
            if (attr != null)
            {
                AttrChisl(attr.Value.ToInt(), 47, cells, sheet);
            }
        }

        private void AttrChislInv(XmlNode attr, IWorksheet sheet, string[] cells)
        {
            if (attr != null)
            {
                AttrChisl(attr.Value.ToInt(), 49, cells, sheet);
            }
        }

        private void AttrChislVrd(XmlNode attr, IWorksheet sheet, string[] cells)
        {
            if (attr != null)
            {
                AttrChisl(attr.Value.ToInt(), 51, cells, sheet);
            }
        }

        private void AttrChisl(int attrValue, int numberString, string[] cells, IWorksheet sheet)
        {
            // The count is stored as six digits across the cell array. In add mode the number
            // already in the cells is added: existing 000012 plus 5 gives 17, written as 000017.
            // In mode 2 the attribute replaces it. A result longer than six digits is written
            // unpadded.
            int lenCell = 6;
            string str = sheet.GetStringFromCellArray(numberString, cells);
            int value = _param.XmlAddOrReplace == 2 ? attrValue : attrValue + str.ToInt();
            string newStr = value.ToString();
            if (newStr.Length < lenCell)
            {
                newStr = new string('0', lenCell - newStr.Length) + newStr;
            }
            sheet.PutStringToCellArray(newStr, numberString, cells);
        }

        /// <summary>
        /// Null or blank input gives 0. Any other value must parse with a dot decimal separator, so
        /// " 12.5 " gives 12.5.
        /// </summary>
        private double GetNumFromString(string value)
        {
            if (value != null)
            {
                value = value.Trim();
                if (value != "")
                {
                    return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return 0;
        }

        private double GetNumFromExcel(IWorksheet sheet, string cell)
        {
            // An empty cell gives 0; any non-empty value is unboxed as double and so must already
            // be numeric.
            object o = sheet.Range(cell).Value;
            if (o != null)
            {
                return (double)(o);
            }
            return 0;
        }

        /// <summary>
        /// An empty value leaves the cell untouched and returns 0. Otherwise the cell gets the
        /// value plus additional, and in mode 1 also plus the current cell value when that is
        /// numeric; any other content counts as 0. The return value is the parsed value alone. For
        /// example, "10" with additional 100 over a cell holding 5 writes 115 in mode 1 and returns
        /// 10, which is what PrintBase depends on.
        /// </summary>
        private double PutDoubleToExcel(string value, IWorksheet sheet, string cell, double additional = 0)
        { 
            if (value.Length > 0)
            {
                double d = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                double Num = d + additional;
                if (_param.XmlAddOrReplace == 1)
                {
                    object o = sheet.Range(cell).Value;
                    double dn = 0;
                    if (o is double)
                        dn = (double)o;
                    Num = Num + dn;
                }
                sheet.Range(cell).NumericValue = Num;
                return d;
            }

            return 0;
        }

        private string GetAttribute(XmlNode attr)
        {
            // A missing attribute comes back as an empty string, so callers treat absent and empty
            // the same way.
            if (attr != null)
            {
                return attr.Value;
            }
            return "";
        }

        private void ShowDocument(IWorkbook book)
        {
            // Runs only after all sheets are filled, immediately before Initial disposes the
            // workbook.
            book.Visible = true;
            book.Detach();
        }
    }
}
