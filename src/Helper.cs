/*
 * Int extension that is true when every bit of flag is set; flag 0 always gives true.
 */
namespace TelnoVik.KZ.COM
{
    public static class Helper
    {
        public static bool HasFlag(this int This, int flag)
        {
            return (This & flag) == flag;
        }
    }
}
