// Stand-in for the KZ host's worksheet page setup (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    public interface IPageSetup
    {
        PageOrientation Orientation { get; set; }

        /// <summary>Top margin in centimetres.</summary>
        double TopMargin { get; set; }

        /// <summary>Bottom margin in centimetres.</summary>
        double BottomMargin { get; set; }
    }
}
