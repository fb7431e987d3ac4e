// Stand-in for the KZ host's VariableType (usefulLib): constants of the host's script variables.
namespace usefulLib
{
    public static class VariableType
    {
        /// <summary>Texts as UTF-16 little endian (Windows code page 1200).</summary>
        public static readonly TCodePage CodePageUnicodeUTF16LittleEndian = new TCodePage(1200);
    }
}
