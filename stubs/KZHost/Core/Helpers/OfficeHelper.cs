// Stand-in for the KZ host's OfficeHelper (TelnoVik.KZ.Core.Helpers).
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Core.Helpers
{
    public static class OfficeHelper
    {
        /// <summary>
        /// The office service for the add-in's workbooks. owner is the window that office dialogs would belong to;
        /// headless there are none.
        /// </summary>
        public static IOfficeService CreateOfficeService(this IOptions options, object owner = null)
        {
            return new OfficeService();
        }
    }
}
