// Stand-in for the KZ host's UnderlineStyle (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>Font underline; the values are Excel's XlUnderlineStyle, the xl names are aliases.</summary>
    public enum UnderlineStyle
    {
        UnderlineStyleNone = -4142,
        UnderlineStyleSingle = 2,
        UnderlineStyleDouble = -4119,
        xlUnderlineStyleNone = UnderlineStyleNone,
        xlUnderlineStyleSingle = UnderlineStyleSingle,
        xlUnderlineStyleDouble = UnderlineStyleDouble
    }
}
