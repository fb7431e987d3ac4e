// Stand-in for the KZ host's BorderLine, LineStyle and LineWeight (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    public enum LineStyle
    {
        None,
        Continious
    }

    public enum LineWeight
    {
        Hairline,
        Thin,
        Medium,
        Thick
    }

    /// <summary>One cell border: line style, weight and colour (ARGB, as Color.ToArgb()).</summary>
    public sealed class BorderLine
    {
        public BorderLine(LineStyle style, LineWeight weight, int color)
        {
            Style = style;
            Weight = weight;
            Color = color;
        }

        public LineStyle Style { get; }
        public LineWeight Weight { get; }
        public int Color { get; }

        /// <summary>A thin black continuous line.</summary>
        public static BorderLine Thin => new BorderLine(LineStyle.Continious, LineWeight.Thin, System.Drawing.Color.Black.ToArgb());
    }
}
