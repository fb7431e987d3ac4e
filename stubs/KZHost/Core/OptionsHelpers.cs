// Stand-in for the KZ host's OptionsHelpers (TelnoVik.KZ.Core).
namespace TelnoVik.KZ.Core
{
    public static class OptionsHelpers
    {
        /// <summary>The program folder of the personal-account resources (IOptions.GetZplPathForLS).</summary>
        public static string GetZplPathForLS(IOptions options)
        {
            return options.GetZplPathForLS();
        }
    }
}
