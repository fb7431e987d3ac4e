// Stand-in for the KZ host's HorizontalAllignment and VerticalAllignment (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    public enum HorizontalAllignment
    {
        General,
        Left,
        Center,
        Right,
        Justify
    }

    public enum VerticalAllignment
    {
        Top,
        Center,
        Bottom,
        Justify
    }
}
