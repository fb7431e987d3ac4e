/*
 * Exports an open workbook of the form to an XML report file by reading fixed cells on numbered
 * worksheets and writing them as attributes. Initial is the COM-callable entry point. It stores
 * the form version and parameters, opens the workbook and hands it to CreateDocument.
 * CreateDocument picks the output folder and file, then writes a root element that Title, F4Info,
 * Ske and Dogovor fill in that order. The shared fields _param, _options and _versionForm steer
 * many helpers: versions 0 and 1 choose different sheets, cells and attribute sets. For version 0,
 * _param.AbsMesEnd compared with ThirdQuarter2017Begin picks between two layouts.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Xml;

using TelnoVik.KZ;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.COM;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.SupportingClasses;
using TelnoVik.Libs;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    /// <summary>
    /// Exposed to COM with a late-bound dispatch interface, so COM clients can create the class and
    /// call Initial by name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class XmlTransfer
    {
        /// <summary>
        /// Tolerance used in Paym_Order_Xml: any sum under 0.001, including zero and negatives,
        /// counts as an empty order.
        /// </summary>
        const double eps = 0.001;
        /// <summary>
        /// Threshold compared with _param.AbsMesEnd. Values at or above it select the later layout:
        /// extra Raschet cells, the BO_IF flag in Title, and the later processing instruction and
        /// schema for version 0.
        /// </summary>
        const int ThirdQuarter2017Begin = 355;

        /// <summary>
        /// Cast from the object passed to Initial. It supplies the file name parts, AbsMesEnd,
        /// Fadr, Email, P209Xm and Oinv to the writers.
        /// </summary>
        ParamsFss4 _param; // Исходные параметры для печати формы
        /// <summary>
        /// Created in Initial from the options and used only there to open the workbook.
        /// </summary>
        IOfficeService _office;
        /// <summary>
        /// Options service obtained from the KZApp instance. It is read for the output folder, the
        /// zeroInn switch and the budget flags in GetIsBudjet.
        /// </summary>
        IOptions _options;
        /// <summary>
        /// Layout selector set by Initial. Methods that test for 0 treat any other value like 1,
        /// while those that test for 1 skip their extra output for other values.
        /// </summary>
        int _versionForm = 0;

        /// <summary>
        /// Order matters: _versionForm, _param and _options must be set before CreateDocument runs,
        /// because it and its writers read them. Params must be a ParamsFss4, or the cast throws
        /// InvalidCastException. The using block disposes the workbook once CreateDocument returns,
        /// whether it wrote a file or was cancelled.
        /// </summary>
        public void Initial(string fullFileName, object Params, int versionForm) 
        {
            _versionForm = versionForm;

            // The instance is used only to obtain the options service below.
            IKZ kz = new KZApp(true);

            _param = (ParamsFss4)Params;

            _options = kz.GetService<IOptions>();
            _office = OfficeHelper.CreateOfficeService(_options);

            using (IWorkbook workbook = _office.OpenWorkbook(fullFileName))
            {
                CreateDocument(workbook);
            }
        }

        /// <summary>
        /// The file name joins Rns, Year and KodOp with underscores, so parts A, B and C give
        /// A_B_C.xml. The method returns without writing if the folder dialog is cancelled or the
        /// user declines to overwrite. Failures while writing are caught and shown rather than
        /// rethrown.
        /// </summary>
        private void CreateDocument(IWorkbook book)
        {
            string fileName = _param.Rns + "_" + _param.Year + "_" + _param.KodOp + ".xml";

            string reportFolderName = _options.TableTransferOptions.GetNameFileWin().TrimEnd();
            // Version 0 always shows the folder dialog, prefilled with the configured folder.
            // Version 1 shows it only when no folder is configured. Any dialog code other than 1
            // aborts the export.
            if (_versionForm == 0 || string.IsNullOrWhiteSpace(reportFolderName))
            {
                // Открыть диалоговое окно для выбора каталога
                if (PanelPathDialog(ref reportFolderName) != 1)
                {
                    return;
                }
            }

            // CreateDirectory also creates missing parent folders, so a typed path that does not
            // exist yet still works.
            if (!Directory.Exists(reportFolderName))
            {
                Directory.CreateDirectory(reportFolderName);
            }

            var reportFullFileName = Path.Combine(reportFolderName, fileName);

            // If the file exists, Yes deletes it so the writer starts fresh, and No leaves it
            // untouched and stops.
            if (File.Exists(reportFullFileName))
            {
                if (MsgBox.Show("Файл " + reportFullFileName + " существует. Перезаписать?", "", MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    File.Delete(reportFullFileName);
                }
                else
                {
                    return;
                }
            }

            // Reached only after the branch above deleted the file or found none, so the writer
            // always creates a new file.
            if (!File.Exists(reportFullFileName))
            {
                // The XML declaration written below names the same encoding the writer uses for
                // its bytes, whatever Encoding.Default is on this system.
                using (XmlTextWriter xml = new XmlTextWriter(reportFullFileName, Encoding.Default))
                {
                    try
                    {
                        xml.WriteStartDocument();
                        // Formatting set after the declaration still applies to every element that
                        // follows, indenting each nesting level by one tab.
                        xml.Formatting = Formatting.Indented;
                        xml.Indentation = 1;
                        xml.IndentChar = '\t';

                        // Version 0 writes 0.92 before the ThirdQuarter2017Begin threshold and
                        // 0.93 from it on; any other version writes 0.94.
                        if (_versionForm == 0)
                        {
                            if (_param.AbsMesEnd < ThirdQuarter2017Begin)
                            {
                                xml.WriteProcessingInstruction("F4FORM", "version=\"0.92\"");
                            }
                            else
                            {
                                xml.WriteProcessingInstruction("F4FORM", "version=\"0.93\"");
                            }
                        }
                        else
                        {
                            xml.WriteProcessingInstruction("F4FORM", "version=\"0.94\"");
                        }

                        // The namespace and schema prefix are written as ordinary attributes. The
                        // schema location follows the same version 0 split as the instruction
                        // above, and version 1 gets its own value.
                        xml.WriteStartElement("F4REPORT");
                        xml.WriteAttributeString("xmlns", "http://fz122.fss.ru");
                        xml.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema-instance");

                        if (_versionForm == 0)
                        {
                            if (_param.AbsMesEnd < ThirdQuarter2017Begin)
                                xml.WriteAttributeString("xsd:schemaLocation", "http://fz122.fss.ru/doc/f4form_2017.xsd");
                            else
                                xml.WriteAttributeString("xsd:schemaLocation", "http://fz122.fss.ru/doc/f4form_2017_3.xsd");
                        }
                        if (_versionForm == 1)
                            xml.WriteAttributeString("xsd:schemaLocation", "http://fz122.fss.ru http://fz122.fss.ru/doc/f4form_2022_2.xsd");

                        // Its members are descriptors that Title passes to XmlWriterHelper, which
                        // reads the sheet and writes the matching attributes.
                        XmlAttributes attrs = new XmlAttributes();

                        // Title and F4Info each write one element. Ske and Dogovor write one
                        // element per filled table row, possibly none.
                        Title(book, xml, attrs);
                        F4Info(book, xml);
                        Ske(book, xml);
                        Dogovor(book, xml);

                        // Closes F4REPORT and flushes the file before the success message, so the
                        // user is told only after the write has finished.
                        xml.WriteEndElement();
                        xml.Close();

                        MsgBox.Show("Передача в файл выполнена успешно.");
                    }
                    catch (Exception exc)
                    {
                        // Any exception from a reader or the writer ends up here and is shown in
                        // full, stack trace included. The using block still disposes the writer.
                        MsgBox.Show(exc.ToString(), "Ошибка!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Writes TITLE from worksheet 1. Attributes must all be written before any child element
        /// starts, so the order of calls here is the order they appear in the file. A helper that
        /// decides a value is absent simply writes nothing.
        /// </summary>
        private void Title(IWorkbook book, XmlTextWriter xml, XmlAttributes attrs)
        {
            int pos = _versionForm == 0 ? 1 : 1;
            IWorksheet sheet = book.GetWorksheet(pos);
            xml.WriteStartElement("TITLE");

            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.REG_NUM);
            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.KPS_NUM);
            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.YEAR_NUM);
            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.QUART_NUM);
            XmlWriterHelper.WriteNumAttr(xml, sheet, attrs.NumCorr);
            // NumDot exists only in the version 0 layout.
            if (_versionForm == 0)
                XmlWriterHelper.WriteNumAttr(xml, sheet, attrs.NumDot);

            GetLikv(sheet, xml);
            GetName(sheet, xml);
            GetInn(sheet, xml, attrs.INN);
            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.KPP);
            GetOgrn(sheet, xml, attrs.OGRN);
            XmlWriterHelper.WriteStrAttr(xml, sheet, attrs.PHONE);
            // Version 0 writes one combined CADDR string, and only when Fadr is set. Version 1
            // writes the address as separate optional parts.
            if (_versionForm == 0)
                GetAdres(sheet, xml);
            else
                GetFullAddress(sheet, xml);
            if (_versionForm == 0)
                GetEmail(xml);

            GetOkved(sheet, xml, attrs.OKVED);
            Chisl(sheet, xml);
            Podpisant(book, sheet, xml);

            // BO_IF comes from DH29 as an integer and is written only when positive. For example,
            // "1" writes BO_IF="1", while an empty cell or "0" writes nothing.
            if (_param.AbsMesEnd >= ThirdQuarter2017Begin)
            {
                object cell_value;
                const string checkbox_cell = "DH29";
                cell_value = sheet.GetCellValue(checkbox_cell);
                if (cell_value != null)
                {
                    int checkbox_state = StringHelpers.Atoi(cell_value.ToString());
                    if (checkbox_state > 0)
                        xml.WriteAttributeString("BO_IF", checkbox_state.ToString());
                }
            }

            xml.WriteEndElement();
        }
        /// <summary>
        /// Each P and CQ cell of the same row is joined with a space and then trimmed, so a missing
        /// half leaves no stray space: P37 "X" with an empty CQ37 yields "X". PutOptionalStringAttr
        /// then drops parts that end up empty.
        /// </summary>
        private void GetFullAddress(IWorksheet sheet, XmlTextWriter xml)
        {
            PutOptionalStringAttr(xml, "POSTCODE", XmlWriterHelper.GetStringFromCell(sheet, "P35").Trim());
            PutOptionalStringAttr(xml, "SUBJECT", (XmlWriterHelper.GetStringFromCell(sheet, "P37") + " " + XmlWriterHelper.GetStringFromCell(sheet, "CQ37")).Trim());
            PutOptionalStringAttr(xml, "REGION", (XmlWriterHelper.GetStringFromCell(sheet, "P39") + " " + XmlWriterHelper.GetStringFromCell(sheet, "CQ39")).Trim());
            PutOptionalStringAttr(xml, "CITY", (XmlWriterHelper.GetStringFromCell(sheet, "P41") + " " + XmlWriterHelper.GetStringFromCell(sheet, "CQ41")).Trim());
            PutOptionalStringAttr(xml, "STREET", (XmlWriterHelper.GetStringFromCell(sheet, "P43") + " " + XmlWriterHelper.GetStringFromCell(sheet, "CQ43")).Trim());
            PutOptionalStringAttr(xml, "HOUSE", XmlWriterHelper.GetStringFromCell(sheet, "P45").Trim());
            PutOptionalStringAttr(xml, "BUILDING", XmlWriterHelper.GetStringFromCell(sheet, "BE45").Trim());
            PutOptionalStringAttr(xml, "FLAT", XmlWriterHelper.GetStringFromCell(sheet, "CS45").Trim());
        }

        /// <summary>
        /// Writes the attribute only for a non-empty value. Callers trim first, so whitespace-only
        /// cells are omitted too.
        /// </summary>
        private void PutOptionalStringAttr(XmlTextWriter xml, string attr_name, string value)
        {
            if (value.Length > 0)
                xml.WriteAttributeString(attr_name, value);
        }

        /// <summary>
        /// Writes LIKV="1" only when DJ21 holds exactly the letter Л in either case. Anything else
        /// writes nothing, including the letter with surrounding spaces.
        /// </summary>
        private void GetLikv(IWorksheet sheet, XmlTextWriter xml)
        {
            string sign = XmlWriterHelper.GetStringFromCell(sheet, "DJ21");

            if (sign == "Л" || sign == "л")
                xml.WriteAttributeString("LIKV", "1");
        }

        /// <summary>
        /// NAME is always written, cut to at most 255 characters. An empty cell gives an empty
        /// attribute.
        /// </summary>
        private void GetName(IWorksheet sheet, XmlTextWriter xml)
        {
            string name = XmlWriterHelper.GetStringFromCell(sheet, "A23");
            xml.WriteAttributeString("NAME", name.Substring(0, name.Length > 255 ? 255 : name.Length));
        }

        /// <summary>
        /// When the zeroInn option reads as 0, a 12-character value starting with two zeros loses
        /// them: 001234567890 becomes 1234567890. Any other length, or a non-zero option, passes
        /// unchanged. INN is always written.
        /// </summary>
        private void GetInn(IWorksheet sheet, XmlTextWriter xml, Atr atr)
        {
            string val = XmlWriterHelper.GetStrFromRange(sheet, atr);

            if ((StringHelpers.ToInt(_options.Get("zeroInn", "fss4")) == 0) && (val.Length == 12) && (val.Substring(0, 2) == "00"))
                val = val.Substring(2, 10);

            xml.WriteAttributeString("INN", val);
        }
        /// <summary>
        /// Uses the same zero-stripping rule for a 15-character value, leaving 13 characters. The
        /// attribute is then written only if at least 13 characters remain, so shorter entries are
        /// dropped.
        /// </summary>
        private void GetOgrn(IWorksheet sheet, XmlTextWriter xml, Atr atr)
        {
            string val = XmlWriterHelper.GetStrFromRange(sheet, atr);

            if ((StringHelpers.ToInt(_options.Get("zeroInn", "fss4")) == 0) && (val.Length == 15) && (val.Substring(0, 2) == "00"))
                val = val.Substring(2, 13);

            if (val.Length >= 13)
                xml.WriteAttributeString("OGRN", val);
        }
        /// <summary>
        /// CADDR is written only when Fadr parses above zero and Address produced some text.
        /// </summary>
        private void GetAdres(IWorksheet sheet, XmlTextWriter xml)
        {
            string strVal = Address(sheet);

            if ((StringHelpers.ToInt(_param.Fadr) > 0) && (strVal.Length > 0))
                xml.WriteAttributeString("CADDR", strVal);
        }
        /// <summary>
        /// The email comes from the parameters, is cut to 50 characters, and is written under the
        /// same Fadr condition as CADDR.
        /// </summary>
        private void GetEmail(XmlTextWriter xml)
        {
            string strVal = _param.Email;

            if (strVal.Length > 50)
                strVal = strVal.Substring(0, 50);

            if ((StringHelpers.ToInt(_param.Fadr) > 0) && (strVal.Length > 0))
                xml.WriteAttributeString("EMAIL", strVal);
        }

        /// <summary>
        /// A 6-character code is cut to 5 and a 3-character code to 2, then one trailing dot is
        /// removed. For example, "12.34." becomes "12.34" and "12." becomes "12". The result is
        /// written only if it is longer than one character, so a lone "." or a single digit is
        /// dropped.
        /// </summary>
        private void GetOkved(IWorksheet sheet, XmlTextWriter xml, Atr atr)
        {
            string val = XmlWriterHelper.GetStrFromRange(sheet, atr);
            if (val.Length > 0)
            {
                if (val.Length == 6)
                    val = val.Substring(0, 5);

                if (val.Length == 3)
                    val = val.Substring(0, 2);

                if (val.Substring(val.Length - 1, 1) == ".")
                    val = val.Substring(0, val.Length - 1);

                if (val.Length > 1)
                    xml.WriteAttributeString("OKVED", val);
            }
        }

        /// <summary>
        /// Version 1 writes two row-47 values: T1R1C1 from the AK–AZ columns and T1R1C2 from CV–DK.
        /// Version 0 writes only T1R1C2, from AK–AZ. The row-47 values are passed as required,
        /// while rows 49 and 51 always use AK–AZ and are optional.
        /// </summary>
        private void Chisl(IWorksheet sheet, XmlTextWriter xml)
        {
            string[] a1 = { "CV", "CY", "DB", "DE", "DH", "DK" };
            string[] a2 = { "AK", "AN", "AQ", "AT", "AW", "AZ" };
            if (_versionForm == 1)
                XmlWriterHelper.WriteNumAttr(xml, "T1R1C1", sheet.GetStringFromCellArray(47, a2), KindAttribute.Required);

            XmlWriterHelper.WriteNumAttr(xml, "T1R1C2", sheet.GetStringFromCellArray(47, _versionForm == 1 ? a1 : a2), KindAttribute.Required);
            XmlWriterHelper.WriteNumAttr(xml, "T1R4C2", sheet.GetStringFromCellArray(49, a2), KindAttribute.NotRequired);
            XmlWriterHelper.WriteNumAttr(xml, "T1R6C2", sheet.GetStringFromCellArray(51, a2), KindAttribute.NotRequired);
        }

        /// <summary>
        /// Upoln is written only when O57 parses above zero. For version 0, CEO comes from EC32 on
        /// sheet 12 when P209Xm is positive and on sheet 7 otherwise. For version 1, CEO comes from
        /// A60 on the title sheet. CEO and UpolnDoc are cut to 64 characters and always written.
        /// </summary>
        private void Podpisant(IWorkbook book, IWorksheet sheet, XmlTextWriter xml)
        {
            string val = XmlWriterHelper.GetStringFromCell(sheet, "O57");
            if (StringHelpers.ToInt(val) > 0)
                xml.WriteAttributeString("Upoln", val);

            if (_versionForm == 0)
                val = XmlWriterHelper.GetStringFromCell(_param.P209Xm > 0 ? book.GetWorksheet(12) : book.GetWorksheet(7), "EC32");
            else
                val = XmlWriterHelper.GetStringFromCell(sheet, "A60");

            if (val.Length > 64)
                val = val.Substring(0, 64);
            xml.WriteAttributeString("CEO", val);

            // CRE_DATE is assembled from row 64: the group AT, AW, AZ, BC, then a hyphen, then AK
            // and AN, another hyphen, then AB and AE.
            val = sheet.GetStringFromCellArray(64, new string[] { "AT", "AW", "AZ", "BC" });
            val += "-";
            val += sheet.GetStringFromCellArray(64, new string[] { "AK", "AN" });
            val += "-";
            val += sheet.GetStringFromCellArray(64, new string[] { "AB", "AE" });
            if (val.Length > 0)
                xml.WriteAttributeString("CRE_DATE", val);

            val = XmlWriterHelper.GetStringFromCell(sheet, "A67");

            if (val.Length > 64)
                val = val.Substring(0, 64);
            xml.WriteAttributeString("UpolnDoc", val);
        }

        /// <summary>
        /// Builds the single-line version 0 address. Each non-empty listed cell is followed by its
        /// delimiter: a comma after P35 and after every CQ cell, and a space after the other P
        /// cells. So P35 "101000", P37 "A" and CQ37 "B" give "101000,A B,". House, building and
        /// flat are then added with their labels, each followed by a comma.
        /// </summary>
        private string Address(IWorksheet sheet)
        {
            String result = "";
            string val;
            string[] cells = { "P35", "P37", "CQ37", "P39", "CQ39", "P41", "CQ41", "P42", "CQ42", "P43", "CQ43" };
            string[] delimiters = { ",", " ", ",", " ", ",", " ", ",", " ", ",", " ", "," };

            for (int i = 0; i < cells.Length; i++)
            {
                val = XmlWriterHelper.GetStringFromCell(sheet, cells[i]);

                if (val.Length > 0)
                    result += val + delimiters[i];
            }

            val = XmlWriterHelper.GetStringFromCell(sheet, "P45");

            if (val.Length > 0)
                result += "дом " + val + ",";

            val = XmlWriterHelper.GetStringFromCell(sheet, "BE45");

            if (val.Length > 0)
                result += "корпус (строение) " + val + ",";

            val = XmlWriterHelper.GetStringFromCell(sheet, "CS45");

            if (val.Length > 0)
                result += "квартира (офис) " + val + ",";

            // The last character, a comma or a space, is removed, and the text is capped at 128
            // characters.
            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - 1);

                if (result.Length > 128)
                    result = result.Substring(0, 128);
            }
            else
                result = "";

            return result;
        }

        /// <summary>
        /// Razdel1 always writes its attributes first, and Raschet and Costs add theirs only for
        /// version 0. Injured and AttestRabMest also write attributes on F4INFO. All of them must
        /// run before PlatOrder, because PlatOrder opens child elements and no further attributes
        /// can be added after that.
        /// </summary>
        private void F4Info(IWorkbook book, XmlTextWriter xml)
        {
            xml.WriteStartElement("F4INFO");

            Razdel1(book, xml);
            if (_versionForm == 0)
            {
                Raschet(book, xml);
                Costs(book, xml);
            }
            Injured(book, xml);
            AttestRabMest(book, xml);
            PlatOrder(book, xml);

            xml.WriteEndElement();
        }

        /// <summary>
        /// attrs[i] pairs with cells[i]. Rows 17, 18 and 19 of sheet 2 are read across columns BC,
        /// BQ, CE and CS, giving four optional values per row.
        /// </summary>
        private void Razdel1(IWorkbook book, XmlTextWriter xml)
        {
            int pos = _versionForm == 0 ? 2 : 2;
            IWorksheet sheet = book.GetWorksheet(pos);
            string[] attrs = { "NC", "NC1", "NC2", "NC3", "T1R3C2", "C1", "C2", "C3", "T1R5C2", "I1", "I2", "I3" };
            string[] cells = { "BC17", "BQ17", "CE17", "CS17", "BC18", "BQ18", "CE18", "CS18", "BC19", "BQ19", "CE19", "CS19" };
            for (int i = 0; i < attrs.Length; i++)
            {
                XmlWriterHelper.WriteDoubleAttr(xml, attrs[i], XmlWriterHelper.GetDoubleFromCell(sheet, cells[i]), Precision.Double, KindAttribute.NotRequired);
            }
            XmlWriterHelper.WriteDoubleAttr(xml, "RATE_MIS", XmlWriterHelper.GetDoubleFromCell(sheet, "BC20"), Precision.Single, KindAttribute.Required);
            XmlWriterHelper.WriteDoubleAttr(xml, "RATE_DEC", XmlWriterHelper.GetDoubleFromCell(sheet, "BC21"), Precision.Zero, KindAttribute.NotRequired);
            XmlWriterHelper.WriteDoubleAttr(xml, "RATE_INC", XmlWriterHelper.GetDoubleFromCell(sheet, "BC22"), Precision.Zero, KindAttribute.NotRequired);
            // INC_DATE exists only in version 0 and goes through Dat.ReformDat before it is
            // written.
            if (_versionForm == 0)
                XmlWriterHelper.WriteStrAttr(xml, "INC_DATE", Dat.ReformDat(XmlWriterHelper.GetStringFromCell(sheet, "BC23")), KindAttribute.NotRequired);

            // Version 1 adds four optional values from row 24 across the same columns.
            if (_versionForm == 1)
            {
                string[] attrs2 = { "T1R9C3", "T1R9C4", "T1R9C5", "T1R9C6" };
                string[] cells2 = { "BC24", "BQ24", "CE24", "CS24" };
                for (int i = 0; i < attrs2.Length; i++)
                    XmlWriterHelper.WriteDoubleAttr(xml, attrs2[i], XmlWriterHelper.GetDoubleFromCell(sheet, cells2[i]), Precision.Double, KindAttribute.NotRequired);
            }
            // IS_INV and IS_BUDJET are either written as 1 or omitted. A GetIsBudjet result of 1
            // or 2 both count.
            if (_param.Oinv > 0)
                xml.WriteAttributeString("IS_INV", "1");

            if (GetIsBudjet() > 0)
                xml.WriteAttributeString("IS_BUDJET", "1");
        }

        /// <summary>
        /// Used only for version 0, reading sheet 4. The layout from the threshold on has 27 pairs,
        /// adding T7R41C1 at AQ15 and T7R42C1 at CU15; the earlier layout has 25. The two arrays
        /// must stay index-aligned, because the loop walks attrs and reads the cell at the same
        /// index.
        /// </summary>
        private void Raschet(IWorkbook book, XmlTextWriter xml)
        {
            IWorksheet sheet = book.GetWorksheet(4);
            string[] attrs, cells;
            if (_param.AbsMesEnd >= ThirdQuarter2017Begin)
            {
                attrs = new string[] { "T7R1C1", "T7R41C1", "T7R3C1", "T7R5C1", "T7R6C1", "T7R7C1", "T7R9C1", "T7R13C1", "T7R11C1", "T7R16C1", "T7R17C61", "T7R18C1", "T7R39C1", "T7R19C1", "T7R40C1", "T7R42C1", "T7R21C1", "T7R23C1", "T7R24C1", "T7R25C1", "T7R27C1", "T7R29C1", "T7R30C1", "T7R31C1", "T7R38C1", "T7R34C1", "T7R35C1" };
                cells = new string[] {"AQ12", "AQ15", "AA17", "AA19", "AA20", "AA21", "AQ22", "AQ23", "AQ24", "AQ26", "AQ29", "AQ34", "AQ36", "CU12", "CU14", "CU15", "CE17", "CE19", "CE20", "CE21", "CE23", "CE25", "CE28", "CE31", "CU34", "CU36", "CU37"
                };
            }
            else
            {
                attrs = new string[] { "T7R1C1", "T7R3C1", "T7R5C1", "T7R6C1", "T7R7C1", "T7R9C1", "T7R13C1", "T7R11C1", "T7R16C1", "T7R17C61", "T7R18C1", "T7R39C1", "T7R19C1", "T7R40C1", "T7R21C1", "T7R23C1", "T7R24C1", "T7R25C1", "T7R27C1", "T7R29C1", "T7R30C1", "T7R31C1", "T7R38C1", "T7R34C1", "T7R35C1" };
                cells = new string[]{ "AQ12", "AA17", "AA19", "AA20", "AA21", "AQ22", "AQ23", "AQ24", "AQ26", "AQ29", "AQ34", "AQ36", "CU12", "CU14", "CE17", "CE19", "CE20", "CE21", "CE23", "CE25", "CE28", "CE31", "CU34", "CU36", "CU37"
                };
            }
            for (int i = 0; i < attrs.Length; i++)
                XmlWriterHelper.WriteDoubleAttr(xml, attrs[i], XmlWriterHelper.GetDoubleFromCell(sheet, cells[i]), Precision.Double, KindAttribute.NotRequired);
        }

        /// <summary>
        /// Three parallel arrays of 18 entries, read from columns BM and CI of sheet 5. Every C1
        /// attribute uses Precision.Zero and every C2 attribute uses Precision.Double.
        /// </summary>
        private void Costs(IWorkbook book, XmlTextWriter xml)
        {
            IWorksheet sheet = book.GetWorksheet(5);
            string[] attrs = { "T6R3C1", "T6R3C2", "T6R13C1", "T6R13C2", "T6R4C1", "T6R4C2", "T6R8C1", "T6R8C2", "T6R14C1", "T6R14C2", "T6R9C1", "T6R9C2", "T6R5C1", "T6R5C2", "T6R6C1", "T6R6C2", "T6R10C2", "T6R11C2" };
            string[] cells = { "BM12", "CI12", "BM13", "CI13", "BM15", "CI15", "BM16", "CI16", "BM17", "CI17", "BM19", "CI19", "BM20", "CI20", "BM21", "CI21", "CI23", "CI25" };
            Precision[] prec = { Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Zero, Precision.Double, Precision.Double, Precision.Double };
            for (int i = 0; i < attrs.Length; i++)
            {
                XmlWriterHelper.WriteDoubleAttr(xml, attrs[i], XmlWriterHelper.GetDoubleFromCell(sheet, cells[i]), prec[i], KindAttribute.NotRequired);
            }
        }

        /// <summary>
        /// Version 0 writes M1, M2, M3 and M5 from BM33, BM35, BM36 and BM38. Other versions write
        /// M1 to M5 from BM12 and BM14 to BM17. All are optional integers from sheet 5.
        /// </summary>
        private void Injured(IWorkbook book, XmlTextWriter xml)
        {
            int pos = _versionForm == 0 ? 5 : 5;
            IWorksheet sheet = book.GetWorksheet(pos);
            var m = new[] { "M1", "M2", "M3", "M5" };
            var mz = new[] { "M1", "M2", "M3", "M4", "M5" };
            var m2 = new[] { "BM33", "BM35", "BM36", "BM38" };
            var m2z = new[] { "BM12", "BM14", "BM15", "BM16", "BM17" };
            string[] attrs = _versionForm == 0 ? m : mz;
            string[] cells = _versionForm == 0 ? m2 : m2z;
            for (int i = 0; i < attrs.Length; i++)
                XmlWriterHelper.WriteIntAttr(xml, attrs[i], XmlWriterHelper.GetIntFromCell(sheet, cells[i]), KindAttribute.NotRequired);
        }

        /// <summary>
        /// Reads sheet 6, pairing names and cells by index. Version 0 writes six attributes, from
        /// row 16 plus BU17 and CN17. Other versions write eleven, from row 17 plus DX18 and EQ18.
        /// </summary>
        private void AttestRabMest(IWorkbook book, XmlTextWriter xml)
        {
            int pos = _versionForm == 0 ? 6 : 6;
            IWorksheet sheet = book.GetWorksheet(pos);
            var sv = new [] { "ATT_C1", "ATT_C2", "ATT_CL3", "ATT_CL4", "MED_C1", "MED_C2" };
            var zv = new[] { "ATT_C1", "ATT_C2", "ATT_CL1", "ATT_CL2", "ATT_CL31", "ATT_CL32", "ATT_CL33", "ATT_CL34", "ATT_CL4", "MED_C1", "MED_C2" };
            string[] attrs = _versionForm == 0 ? sv : zv;
            var prN = new[] { "AA16", "AN16", "AY16", "BJ16", "BU17", "CN17" };
            var prZ = new[] { "AA17", "AN17", "AY17", "BJ17", "BU17", "CF17", "CQ17", "DB17", "DM17", "DX18", "EQ18" };
            string[] cells = _versionForm == 0 ? prN : prZ;
            for (int i = 0; i < attrs.Length; i++)
                XmlWriterHelper.WriteIntAttr(xml, attrs[i], XmlWriterHelper.GetIntFromCell(sheet, cells[i]), KindAttribute.NotRequired);
        }

        /// <summary>
        /// Each list holds six fixed cells followed by a bare column letter for the continuation
        /// table. max_order 7 is the list length, so index 6 is that column.
        /// </summary>
        private void PlatOrder(IWorkbook book, XmlTextWriter xml)
        {
            int max_order = 7;
            string order_sum_zz = _versionForm == 0 ? "CE26,CE27,CE29,CE30,CE32,CE33,C" : "J26,J27,J29,J30,J32,J33,C";
            string order_num_zz = _versionForm == 0 ? "BR26,BR27,BR29,BR30,BR32,BR33,B" : "G26,G27,G29,G30,G32,G33,B";
            string order_dat_zz = _versionForm == 0 ? "BF26,BF27,BF29,BF30,BF32,BF33,A" : "F26,F27,F29,F30,F32,F33,A";

            Paym_Order_Xml(book, xml, max_order, order_dat_zz, order_num_zz, order_sum_zz);
        }
        /// <summary>
        /// Walks the orders with index j. While j is below 6 it reads the fixed cells on sheet 4
        /// for version 0 or sheet 7 otherwise. From j = 6 onward it reads rows of the continuation
        /// table.
        /// </summary>
        private void Paym_Order_Xml(IWorkbook book, XmlTextWriter xml, int maxOrder, string orderDat, string orderNum, string orderSum)
        {
            int pos = _versionForm == 0 ? 4 : 7;
            IWorksheet sheet = book.GetWorksheet(pos);

            string[] sumVal = OrderSplit(orderSum);
            string[] numVal = OrderSplit(orderNum);
            string[] datVal = OrderSplit(orderDat);

            string cellSum, cellNum, cellDat;

            int nMax = maxOrder - 1;
            for (int j = 0; ; j++)
            {
                if (j < nMax)
                    cellSum = sumVal[j];
                else
                {
                    // From j = 6 the reader moves to sheet 8 for version 0 or stays on sheet 7,
                    // and it appends row j − 6 + 10 to the bare column. So j = 6 reads C10, B10
                    // and A10, and j = 7 reads row 11.
                    if (j == nMax)
                        sheet = book.GetWorksheet(_versionForm == 0 ? 8 : 7);

                    // Row 140 is the last one read: j = 137 gives row 141 and ends the loop.
                    int row = j - nMax + 10;
                    if (row > 140)
                        break;

                    cellSum = sumVal[nMax] + row.ToString();
                }

                // A sum below eps is skipped when it sits in a fixed cell, and scanning goes on.
                // In the continuation table it marks the end and stops the whole export of orders.
                if (XmlWriterHelper.GetDoubleFromCell(sheet, cellSum) < eps)
                {
                    if (j >= nMax)
                        return;
                }
                else
                {
                    // The number and date cells come from the same index, or from the same row of
                    // the continuation columns, as the sum.
                    if (j < nMax)
                    {
                        cellNum = numVal[j];
                        cellDat = datVal[j];
                    }
                    else
                    {
                        int row = j - nMax + 10;
                        cellNum = numVal[nMax] + row.ToString();
                        cellDat = datVal[nMax] + row.ToString();
                    }
                    GetPaymOrder(sheet, xml, cellNum, cellDat, cellSum);
                }
            }
        }

        /// <summary>
        /// A list with no commas yields a single item.
        /// </summary>
        private string[] OrderSplit(string order)
        {
            return order.Split(',');
        }
        /// <summary>
        /// Writes one PAYM_ORDER element: the number cut to 10 characters, the date passed through
        /// Dat.ReformDat, and the sum, which the caller has checked is at least eps, written as
        /// required.
        /// </summary>
        private void GetPaymOrder(IWorksheet sheet, XmlTextWriter xml, string cellNum, string cellDat, string cellSum)
        {
            xml.WriteStartElement("PAYM_ORDER");

            string orderNum = XmlWriterHelper.GetStringFromCell(sheet, cellNum);

            if (orderNum.Length > 10)
                orderNum = orderNum.Substring(0, 10);
            xml.WriteAttributeString("NUM", orderNum);

            orderNum = XmlWriterHelper.GetStringFromCell(sheet, cellDat);
            xml.WriteAttributeString("DT", Dat.ReformDat(orderNum));

            double sum = XmlWriterHelper.GetDoubleFromCell(sheet, cellSum);
            XmlWriterHelper.WriteDoubleAttr(xml, "SUM", sum, Precision.Double, KindAttribute.Required);
            xml.WriteEndElement();
        }

        /// <summary>
        /// Version 0 reads sheet 10 from row 6 into F4DECODE elements; version 1 reads sheet 3 from
        /// row 22 into F4CALC elements. A row is written while its key cell (A or K) is non-blank
        /// and Atoi gives a non-zero value. max_cell caps the scan at 20 rows: 6 to 25, or 22 to
        /// 41.
        /// </summary>
        private void Ske(IWorkbook book, XmlTextWriter xml)
        {
 	        int pos = _versionForm == 0 ? 10 : 3;
            IWorksheet sheet = book.GetWorksheet(pos);

            string val = _versionForm == 0 ? XmlWriterHelper.GetStringFromCell(sheet, "A6").Trim() : XmlWriterHelper.GetStringFromCell(sheet, "K22").Trim();
            bool okva = val.Length != 0 && StringHelpers.Atoi(val) != 0;
            int max_cell = _versionForm == 0 ? 26 : 42;

            if (okva)
            {
                int i = _versionForm == 0 ? 6 : 22;
                do
                {
                    if (_versionForm == 0)
                        xml.WriteStartElement("F4DECODE");
                    else
                        xml.WriteStartElement("F4CALC");

                    if (_versionForm == 0)
                    {
                        xml.WriteAttributeString("OKVED", XmlWriterHelper.GetStringFromCell(sheet, "A" + i.ToString().Trim()));
                        XmlWriterHelper.WriteIntAttr(xml, "ID_RISC", XmlWriterHelper.GetIntFromCell(sheet, "F" + i.ToString()), KindAttribute.Required);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_MIS", XmlWriterHelper.GetDoubleFromCell(sheet, "K" + i.ToString()), Precision.Single, KindAttribute.Required);
                        XmlWriterHelper.WriteIntAttr(xml, "RATE_DEC", XmlWriterHelper.GetIntFromCell(sheet, "P" + i.ToString()), KindAttribute.NotRequired);
                        XmlWriterHelper.WriteIntAttr(xml, "RATE_INC", XmlWriterHelper.GetIntFromCell(sheet, "U" + i.ToString()), KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOT", XmlWriterHelper.GetDoubleFromCell(sheet, "Z" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C1", XmlWriterHelper.GetDoubleFromCell(sheet, "AE" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C2", XmlWriterHelper.GetDoubleFromCell(sheet, "AJ" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C3", XmlWriterHelper.GetDoubleFromCell(sheet, "AO" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOTINV", XmlWriterHelper.GetDoubleFromCell(sheet, "AT" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I1", XmlWriterHelper.GetDoubleFromCell(sheet, "AY" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I2", XmlWriterHelper.GetDoubleFromCell(sheet, "BD" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I3", XmlWriterHelper.GetDoubleFromCell(sheet, "BI" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "NC", XmlWriterHelper.GetDoubleFromCell(sheet, "BN" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RECKON", XmlWriterHelper.GetDoubleFromCell(sheet, "BS" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                    }
                    else
                    {
                        xml.WriteAttributeString("VED_NAME", XmlWriterHelper.GetStringFromCell(sheet, "F" + i.ToString().Trim()));
                        xml.WriteAttributeString("OKVED_P", XmlWriterHelper.GetStringFromCell(sheet, "K" + i.ToString().Trim()));
                        xml.WriteAttributeString("SUBDIV_NAME", XmlWriterHelper.GetStringFromCell(sheet, "P" + i.ToString().Trim()));
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_MIS_P", XmlWriterHelper.GetDoubleFromCell(sheet, "U" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                        // Only the first version 1 row, row 22, gets RATE_DEC_P, RATE_INC_P and
                        // the required MIS_ALL_P; later rows omit them. The two rate cells are
                        // read as integers but written with Precision.Single.
                        if (i == 22)
                        {
                            XmlWriterHelper.WriteDoubleAttr(xml, "RATE_DEC_P", XmlWriterHelper.GetIntFromCell(sheet, "Z" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                            XmlWriterHelper.WriteDoubleAttr(xml, "RATE_INC_P", XmlWriterHelper.GetIntFromCell(sheet, "AE" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                            XmlWriterHelper.WriteDoubleAttr(xml, "MIS_ALL_P", XmlWriterHelper.GetDoubleFromCell(sheet, "AJ" + i.ToString()), Precision.Triple, KindAttribute.Required);
                       }
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOT_P", XmlWriterHelper.GetDoubleFromCell(sheet, "AO" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOTINV_P", XmlWriterHelper.GetDoubleFromCell(sheet, "AT" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOT_PB", XmlWriterHelper.GetDoubleFromCell(sheet, "AY" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOTINV_PB", XmlWriterHelper.GetDoubleFromCell(sheet, "BD" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C1", XmlWriterHelper.GetDoubleFromCell(sheet, "BI" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I1", XmlWriterHelper.GetDoubleFromCell(sheet, "BN" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C2", XmlWriterHelper.GetDoubleFromCell(sheet, "BS" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I2", XmlWriterHelper.GetDoubleFromCell(sheet, "BX" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C3", XmlWriterHelper.GetDoubleFromCell(sheet, "CC" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I3", XmlWriterHelper.GetDoubleFromCell(sheet, "CH" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "ICT", XmlWriterHelper.GetDoubleFromCell(sheet, "CM" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "ICT_B", XmlWriterHelper.GetDoubleFromCell(sheet, "CR" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "ICT_M3", XmlWriterHelper.GetDoubleFromCell(sheet, "CW" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "IC1", XmlWriterHelper.GetDoubleFromCell(sheet, "DB" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "IC2", XmlWriterHelper.GetDoubleFromCell(sheet, "DG" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "IC3", XmlWriterHelper.GetDoubleFromCell(sheet, "DL" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                    }
                    xml.WriteEndElement();
                    // The row is advanced before the cap is checked, so row max_cell itself is
                    // never read.
                    i = i + 1;

                    if (i >= max_cell) break;

                    val = _versionForm == 0 ? XmlWriterHelper.GetStringFromCell(sheet, "A" + i.ToString()).Trim() : XmlWriterHelper.GetStringFromCell(sheet, "K" + i.ToString()).Trim();
                    okva = val.Length != 0 && StringHelpers.Atoi(val) != 0;

                } while (okva);
            }
        }

        /// <summary>
        /// Reads sheet 3 for version 0 or sheet 4 otherwise, starting at row 17. It writes one
        /// F4DOGOV per row while column A reads as a non-zero integer, and stops at the first row
        /// where it reads as 0.
        /// </summary>
        private void Dogovor(IWorkbook book, XmlTextWriter xml)
        {
            int pos = _versionForm == 0 ? 3 : 4;
            IWorksheet sheet = book.GetWorksheet(pos);
            bool okva = XmlWriterHelper.GetIntFromCell(sheet, "A17") != 0;
            if (okva)
            {
                int i = 17;
                do
                {
                    xml.WriteStartElement("F4DOGOV");
                    // In version 0, WRK_P, RATE_MIS_P and MIS_ALL_P are passed as required.
                    if (_versionForm == 0)
                    {
                        xml.WriteAttributeString("REG_NUM_P", XmlWriterHelper.GetStringFromCell(sheet, "F" + i.ToString()).Trim());
                        xml.WriteAttributeString("INN_P", XmlWriterHelper.GetStringFromCell(sheet, "S" + i.ToString()).Trim());
                        xml.WriteAttributeString("OKVED_P", XmlWriterHelper.GetStringFromCell(sheet, "AF" + i.ToString().Trim()));
                        XmlWriterHelper.WriteIntAttr(xml, "WRK_P", XmlWriterHelper.GetIntFromCell(sheet, "AS" + i.ToString()), KindAttribute.Required);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOT_P", XmlWriterHelper.GetDoubleFromCell(sheet, "BD" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOTINV_P", XmlWriterHelper.GetDoubleFromCell(sheet, "BO" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C1", XmlWriterHelper.GetDoubleFromCell(sheet, "BZ" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I1", XmlWriterHelper.GetDoubleFromCell(sheet, "CJ" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C2", XmlWriterHelper.GetDoubleFromCell(sheet, "CT" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I2", XmlWriterHelper.GetDoubleFromCell(sheet, "DD" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C3", XmlWriterHelper.GetDoubleFromCell(sheet, "DN" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I3", XmlWriterHelper.GetDoubleFromCell(sheet, "DX" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_MIS_P", XmlWriterHelper.GetDoubleFromCell(sheet, "EH" + i.ToString()), Precision.Single, KindAttribute.Required);
                        XmlWriterHelper.WriteDoubleAttr(xml, "MIS_ALL_P", XmlWriterHelper.GetDoubleFromCell(sheet, "EV" + i.ToString()), Precision.Double, KindAttribute.Required);
                    }
                    else
                    {
                        // Version 1 writes INN instead of INN_P, adds an optional KPP and
                        // WRKINV_P, reads columns further to the right, and passes every numeric
                        // attribute as optional.
                        xml.WriteAttributeString("REG_NUM_P", XmlWriterHelper.GetStringFromCell(sheet, "F" + i.ToString()).Trim());
                        xml.WriteAttributeString("INN", XmlWriterHelper.GetStringFromCell(sheet, "S" + i.ToString()).Trim());
                        string ot_val = XmlWriterHelper.GetStringFromCell(sheet, "AF" + i.ToString()).Trim();
                        if (ot_val.Length > 0)
                            xml.WriteAttributeString("KPP", ot_val);
                        ot_val = XmlWriterHelper.GetStringFromCell(sheet, "AS" + i.ToString()).Trim();
                        if (ot_val.Length > 0)
                            xml.WriteAttributeString("OKVED_P", ot_val);
                        XmlWriterHelper.WriteIntAttr(xml, "WRK_P", XmlWriterHelper.GetIntFromCell(sheet, "BF" + i.ToString()), KindAttribute.NotRequired);
                        XmlWriterHelper.WriteIntAttr(xml, "WRKINV_P", XmlWriterHelper.GetIntFromCell(sheet, "BQ" + i.ToString()), KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOT_P", XmlWriterHelper.GetDoubleFromCell(sheet, "CB" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "FOTINV_P", XmlWriterHelper.GetDoubleFromCell(sheet, "CM" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C1", XmlWriterHelper.GetDoubleFromCell(sheet, "CX" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I1", XmlWriterHelper.GetDoubleFromCell(sheet, "DH" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C2", XmlWriterHelper.GetDoubleFromCell(sheet, "DR" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I2", XmlWriterHelper.GetDoubleFromCell(sheet, "EB" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "C3", XmlWriterHelper.GetDoubleFromCell(sheet, "EL" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "I3", XmlWriterHelper.GetDoubleFromCell(sheet, "EV" + i.ToString()), Precision.Double, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_MIS_P", XmlWriterHelper.GetDoubleFromCell(sheet, "FF" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_DEC_P", XmlWriterHelper.GetDoubleFromCell(sheet, "FT" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "RATE_INC_P", XmlWriterHelper.GetDoubleFromCell(sheet, "GD" + i.ToString()), Precision.Single, KindAttribute.NotRequired);
                        XmlWriterHelper.WriteDoubleAttr(xml, "MIS_ALL_P", XmlWriterHelper.GetDoubleFromCell(sheet, "GN" + i.ToString()), Precision.Triple, KindAttribute.NotRequired);
                    }
                    xml.WriteEndElement();
                    i = i + 1;
                    okva = XmlWriterHelper.GetIntFromCell(sheet, "A" + i.ToString()) != 0;
                } while (okva);
            }
        }

        /// <summary>
        /// Shows the folder dialog modally, prefilled with dir, and copies the text box back into
        /// dir whatever the outcome. The caller uses the path only when RetCode is 1.
        /// </summary>
        private int PanelPathDialog(ref string dir)
        {
            PanelPath4Fss _panelPath = new PanelPath4Fss(dir);

            _panelPath.ShowDialog();

            dir = _panelPath.TbPath.Text;
            return _panelPath.RetCode;
        }

        /// <summary>
        /// Returns 2 when either the MPropAr01 or MPropAr02 option is non-blank, otherwise 1 when
        /// TBALG parses above zero, otherwise 0. Razdel1 checks only whether the result is
        /// positive.
        /// </summary>
        private int GetIsBudjet()
        {
            string section = "fss4";
            if (_options.Get("MPropAr01", section).Trim().Length > 0 || _options.Get("MPropAr02", section).Trim().Length > 0)
                return 2;

            if (StringHelpers.ToInt(_options.Get("TBALG", section)) > 0)
                return 1;

            return 0;
        }
    }
}
