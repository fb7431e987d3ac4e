/*
 * Writes XML attributes from doubles, ints, strings and worksheet cells, and reads string, double
 * and int values from worksheet cells. Each writer skips a NoNull attribute whose value is zero or
 * blank. A null string is skipped for every kind. The Atr overloads first join the text of every
 * cell listed in atr.Adres through GetStrFromRange, then apply the same filtering as their
 * string-argument counterparts.
 */
using System;
using System.Xml;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    public static class XmlWriterHelper
    {
        public static void WriteDoubleAttr(this XmlTextWriter This, string attributeName, double attributeValue, Precision accuracy, KindAttribute kindAttribute)
        {
            // Absolute values below 0.001 count as zero for NoNull, so 0.0004 is dropped while
            // 0.002 is still written (as "0.00" when the format is F2).
            double epsilon = 0.001;
            if (kindAttribute == KindAttribute.NoNull)
            {
                if (Math.Abs(attributeValue) < epsilon) return; //Мы хотим исключить вывод не_null атрибута, нулевого значения вещественного атрибута.
            }
            // The format is "F" followed by accuracy formatted with "D", for example F2 when that
            // formatting yields 2.
            string format = string.Format("F{0:D}", accuracy);
            // ToString follows the current culture, which may use a comma as the decimal
            // separator, so commas are turned into dots.
            This.WriteAttributeString(attributeName, attributeValue.ToString(format).Replace(",", "."));
        }

        public static void WriteIntAttr(this XmlTextWriter This, string attributeName, int attributeValue, KindAttribute kindAttribute)
        {
            if (kindAttribute == KindAttribute.NoNull)
                if (attributeValue == 0) return; //Мы хотим исключить вывод не_null атрибута, нулевого значения целочисленного атрибута.
            string format = string.Format("D");
            This.WriteAttributeString(attributeName, attributeValue.ToString(format));
        }

        public static void WriteStrAttr(this XmlTextWriter xml, string attributeName, string attributeValue, KindAttribute kindAttribute)
        {
            // A null value is never written, even for a non-NoNull attribute; an all-blank value
            // is still written as an empty attribute unless the kind is NoNull.
            if (attributeValue == null) return;
            attributeValue = attributeValue.Trim();
            if (kindAttribute == KindAttribute.NoNull)
                if (attributeValue.Length == 0) return; //Мы хотим исключить вывод не_null атрибута, пустой строки.
            xml.WriteAttributeString(attributeName, attributeValue);
        }

        public static void WriteStrAttr(this XmlTextWriter xml, IWorksheet sheet, Atr atr)
        {
            string attributeValue = GetStrFromRange(sheet, atr);
            if (attributeValue == null) return;
            attributeValue = attributeValue.Trim();
            if (atr.KindAttr == KindAttribute.NoNull && attributeValue.Length == 0) return; //Мы хотим исключить вывод не_null атрибута, пустой строки.
            xml.WriteAttributeString(atr.Name, attributeValue);
        }

        public static void WriteNumAttr(this XmlTextWriter xml, string attributeName, string attributeValue, KindAttribute kindAttribute)
        {
            if (attributeValue == null) return;
            const double EPSILON = 0.000001;
            if (kindAttribute == KindAttribute.NoNull)
            {
                if (attributeValue.Length == 0) return; //Мы хотим исключить вывод не_null атрибута, пустой строки.
                // The zero test parses the text with Atof, but the written text is the result of
                // Atoi, so the check and the output go through different parsers.
                if (Math.Abs(StringHelpers.Atof(attributeValue)) < EPSILON) return; //Мы хотим исключить вывод не_null атрибута, нулевого значения целочисленного атрибута.
            }
            xml.WriteAttributeString(attributeName, StringHelpers.Atoi(attributeValue).ToString());
        }

        public static void WriteNumAttr(this XmlTextWriter xml, IWorksheet sheet, Atr atr)
        {
            string attributeValue = GetStrFromRange(sheet, atr);
            if (attributeValue == null) return;
            const double EPSILON = 0.000001;
            if (atr.KindAttr == KindAttribute.NoNull)
            {
                if (attributeValue.Length == 0) return; //Мы хотим исключить вывод не_null атрибута, пустой строки.
                if (Math.Abs(StringHelpers.Atof(attributeValue)) < EPSILON) return; //Мы хотим исключить вывод не_null атрибута, нулевого значения целочисленного атрибута.
            }
            xml.WriteAttributeString(atr.Name, StringHelpers.Atoi(attributeValue).ToString());
        }

        public static string GetStringFromCell(this IWorksheet This, string cell)
        {
            object obj = This.GetCellValue(cell);
            // The cell value is cast to string, so it must hold text or be null; null becomes an
            // empty string.
            return obj == null ? "" : (string)(obj);
        }

        public static double GetDoubleFromCell(this IWorksheet This, string cell)
        {
            object obj = This.Range(cell).Value;
            // Commas are replaced with dots before Atof, so cell text with a comma separator
            // reaches Atof in dot form; an empty cell yields 0.
            return obj == null ? 0 : StringHelpers.Atof(obj.ToString().Replace(",", "."));
        }

        public static int GetIntFromCell(this IWorksheet This, string cell)
        {
            object obj = This.Range(cell).Value;
            return obj == null ? 0 : StringHelpers.Atoi(obj.ToString());
        }

        public static string GetStrFromRange(this IWorksheet sheet, Atr atr)
        {
            string s = "";
            // The cell values are joined in Adres order with no separator, and an empty cell adds
            // nothing. An empty Adres returns "", so this method never returns null.
            for (int j = 0; j < atr.Adres.Length; ++j)
            {
                object obj = sheet.GetCellValue(atr.Adres[j]);
                s += obj == null ? "" : (string) (obj);
            }
            return s;
        }
    }
}
