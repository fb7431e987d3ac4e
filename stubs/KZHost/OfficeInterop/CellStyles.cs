// Stand-in support for the host's Excel wrapper (TelnoVik.KZ.OfficeInterop): derived cell styles and fonts of a
// workbook (one per change, reused), and colours for both file formats.
using System;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal enum BorderEdge
    {
        Top,
        Bottom,
        Left,
        Right
    }

    internal sealed class CellStyles
    {
        private readonly SS.IWorkbook _wb;
        private readonly Dictionary<(short, string), ICellStyle> _styles = new Dictionary<(short, string), ICellStyle>();
        private readonly Dictionary<(short, string), SS.IFont> _fonts = new Dictionary<(short, string), SS.IFont>();

        public CellStyles(SS.IWorkbook wb)
        {
            _wb = wb;
        }

        /// <summary>
        /// The style baseStyle with one change applied; key names the change, so that cells sharing a style and
        /// getting the same change share the derived style too.
        /// </summary>
        public ICellStyle Derive(ICellStyle baseStyle, string key, Action<ICellStyle> change)
        {
            baseStyle = baseStyle ?? _wb.GetCellStyleAt(0);
            if (_styles.TryGetValue((baseStyle.Index, key), out var derived))
                return derived;
            derived = _wb.CreateCellStyle();
            derived.CloneStyleFrom(baseStyle);
            change(derived);
            _styles[(baseStyle.Index, key)] = derived;
            _styles[(derived.Index, key)] = derived;
            return derived;
        }

        /// <summary>The style with its font changed (the font is derived the same way).</summary>
        public ICellStyle DeriveFont(ICellStyle baseStyle, string key, Action<SS.IFont> change)
        {
            return Derive(baseStyle, "font:" + key, st =>
            {
                var baseFont = st.GetFont(_wb);
                if (!_fonts.TryGetValue((baseFont.Index, key), out var font))
                {
                    font = _wb.CreateFont();
                    CopyFont(_wb, baseFont, _wb, font);
                    change(font);
                    _fonts[(baseFont.Index, key)] = font;
                    _fonts[(font.Index, key)] = font;
                }
                st.SetFont(font);
            });
        }

        public static void CopyFont(SS.IWorkbook fromWb, SS.IFont from, SS.IWorkbook toWb, SS.IFont to)
        {
            to.FontName = from.FontName;
            to.FontHeight = from.FontHeight;
            to.IsBold = from.IsBold;
            to.IsItalic = from.IsItalic;
            to.IsStrikeout = from.IsStrikeout;
            to.Underline = from.Underline;
            to.TypeOffset = from.TypeOffset;
            to.Charset = from.Charset;
            var rgb = FontRgb(fromWb, from);
            if (rgb != null)
                SetFontRgb(toWb, to, rgb);
        }

        // --- colours -------------------------------------------------------------------------------------------

        public static byte[] ArgbToRgb(int argb) => new[] { (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb };

        public static int RgbToArgb(byte[] rgb) =>
            rgb == null ? System.Drawing.Color.Black.ToArgb() : System.Drawing.Color.FromArgb(rgb[0], rgb[1], rgb[2]).ToArgb();

        /// <summary>The colour of a palette index; null for "automatic".</summary>
        public static byte[] IndexedRgb(SS.IWorkbook wb, short index)
        {
            if (index == IndexedColors.Automatic.Index || index == 0x7FFF)
                return null;
            if (wb is HSSFWorkbook h)
                return h.GetCustomPalette().GetColor(index)?.RGB;
            return NPOI.HSSF.Util.HSSFColor.GetIndexHash().TryGetValue(index, out var c) ? c.RGB : null;
        }

        /// <summary>The palette index nearest to the colour (binary workbooks have a palette only).</summary>
        public static short NearestIndex(SS.IWorkbook wb, byte[] rgb)
        {
            if (wb is HSSFWorkbook h)
            {
                var palette = h.GetCustomPalette();
                var color = palette.FindColor(rgb[0], rgb[1], rgb[2]) ?? palette.FindSimilarColor(rgb[0], rgb[1], rgb[2]);
                return color.Indexed;
            }
            short best = IndexedColors.Black.Index;
            int bestDistance = int.MaxValue;
            foreach (var pair in NPOI.HSSF.Util.HSSFColor.GetIndexHash())
            {
                var c = pair.Value.RGB;
                int d = (c[0] - rgb[0]) * (c[0] - rgb[0]) + (c[1] - rgb[1]) * (c[1] - rgb[1]) + (c[2] - rgb[2]) * (c[2] - rgb[2]);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = (short)pair.Key;
                }
            }
            return best;
        }

        /// <summary>The font's colour; null for "automatic".</summary>
        public static byte[] FontRgb(SS.IWorkbook wb, SS.IFont font)
        {
            if (font is XSSFFont xf)
            {
                var c = xf.GetXSSFColor();
                if (c == null)
                    return null;
                return c.RGB ?? IndexedRgb(wb, c.Indexed);
            }
            return IndexedRgb(wb, font.Color);
        }

        public static void SetFontRgb(SS.IWorkbook wb, SS.IFont font, byte[] rgb)
        {
            if (font is XSSFFont xf)
                xf.SetColor(new XSSFColor(rgb));
            else
                font.Color = NearestIndex(wb, rgb);
        }

        public static byte[] BorderRgb(SS.IWorkbook wb, ICellStyle style, BorderEdge edge)
        {
            if (style is XSSFCellStyle xs)
            {
                XSSFColor c = edge == BorderEdge.Top ? xs.TopBorderXSSFColor
                    : edge == BorderEdge.Bottom ? xs.BottomBorderXSSFColor
                    : edge == BorderEdge.Left ? xs.LeftBorderXSSFColor
                    : xs.RightBorderXSSFColor;
                if (c == null)
                    return null;
                return c.RGB ?? IndexedRgb(wb, c.Indexed);
            }
            short index = edge == BorderEdge.Top ? style.TopBorderColor
                : edge == BorderEdge.Bottom ? style.BottomBorderColor
                : edge == BorderEdge.Left ? style.LeftBorderColor
                : style.RightBorderColor;
            return IndexedRgb(wb, index);
        }

        public static void SetBorder(SS.IWorkbook wb, ICellStyle style, BorderEdge edge, BorderStyle line, byte[] rgb)
        {
            switch (edge)
            {
                case BorderEdge.Top: style.BorderTop = line; break;
                case BorderEdge.Bottom: style.BorderBottom = line; break;
                case BorderEdge.Left: style.BorderLeft = line; break;
                default: style.BorderRight = line; break;
            }
            if (rgb == null || line == BorderStyle.None)
                return;
            if (style is XSSFCellStyle xs)
            {
                var c = new XSSFColor(rgb);
                switch (edge)
                {
                    case BorderEdge.Top: xs.SetTopBorderColor(c); break;
                    case BorderEdge.Bottom: xs.SetBottomBorderColor(c); break;
                    case BorderEdge.Left: xs.SetLeftBorderColor(c); break;
                    default: xs.SetRightBorderColor(c); break;
                }
                return;
            }
            short index = NearestIndex(wb, rgb);
            switch (edge)
            {
                case BorderEdge.Top: style.TopBorderColor = index; break;
                case BorderEdge.Bottom: style.BottomBorderColor = index; break;
                case BorderEdge.Left: style.LeftBorderColor = index; break;
                default: style.RightBorderColor = index; break;
            }
        }

        public static byte[] FillRgb(SS.IWorkbook wb, ICellStyle style)
        {
            if (style is XSSFCellStyle xs)
            {
                var c = xs.FillForegroundXSSFColor;
                return c == null ? null : c.RGB ?? IndexedRgb(wb, c.Indexed);
            }
            return IndexedRgb(wb, style.FillForegroundColor);
        }

        public static void SetFillRgb(SS.IWorkbook wb, ICellStyle style, byte[] rgb)
        {
            if (style is XSSFCellStyle xs)
                xs.SetFillForegroundColor(new XSSFColor(rgb));
            else
                style.FillForegroundColor = NearestIndex(wb, rgb);
        }

        // --- border lines --------------------------------------------------------------------------------------

        public static BorderStyle ToNpoi(BorderLine line)
        {
            if (line == null || line.Style == LineStyle.None)
                return BorderStyle.None;
            switch (line.Weight)
            {
                case LineWeight.Hairline: return BorderStyle.Hair;
                case LineWeight.Medium: return BorderStyle.Medium;
                case LineWeight.Thick: return BorderStyle.Thick;
                default: return BorderStyle.Thin;
            }
        }

        public static BorderLine FromNpoi(BorderStyle style, byte[] rgb)
        {
            int color = RgbToArgb(rgb);
            switch (style)
            {
                case BorderStyle.None: return new BorderLine(LineStyle.None, LineWeight.Thin, color);
                case BorderStyle.Hair: return new BorderLine(LineStyle.Continious, LineWeight.Hairline, color);
                case BorderStyle.Medium:
                case BorderStyle.MediumDashed:
                case BorderStyle.MediumDashDot:
                case BorderStyle.MediumDashDotDot:
                case BorderStyle.SlantedDashDot:
                case BorderStyle.Double:
                    return new BorderLine(LineStyle.Continious, LineWeight.Medium, color);
                case BorderStyle.Thick: return new BorderLine(LineStyle.Continious, LineWeight.Thick, color);
                default: return new BorderLine(LineStyle.Continious, LineWeight.Thin, color);
            }
        }
    }
}
