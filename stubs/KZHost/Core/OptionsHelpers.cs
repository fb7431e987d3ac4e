// Stand-in for the KZ host's OptionsHelpers (TelnoVik.KZ.Core).
namespace TelnoVik.KZ.Core
{
    public static class OptionsHelpers
    {
        /// <summary>The program folder for the current personal accounts: KZ_HOME/ZPL.</summary>
        public static string GetZplPathForLS(IOptions options)
        {
            return KzHome.PathOf("ZPL");
        }
    }
}
