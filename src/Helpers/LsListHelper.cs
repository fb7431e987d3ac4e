/*
 * Fetches global data from a list object and returns null instead of throwing on failure. In the
 * ignore mode it sets an exported integer in a loaded native module to 1 for the length of the
 * call and back to 0 afterwards.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Helpers
{
    public static class LsListHelper
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetModuleHandle(string lpModuleName);
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr h, string lpModuleName);

        public static ILSData TryGetGlobalLsData(this ILsList lsList, bool ingoreException = false)
        {
            try
            {
                // Any exception, including one raised during the native lookup or write, ends in a
                // null result.
                return ingoreException ? GetGlobalLsDataSafe(lsList) : lsList.GetGlobalLSData();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static ILSData GetGlobalLsDataSafe(ILsList lsList)
        {
            ILSData result;
            var address = GetProcAddress(GetModuleHandle("layer4.dll"), "?gWorkingWithLS_DisableCheck@@3HA");
            Marshal.WriteInt32(address, 1);
            try
            {
                result = lsList.GetGlobalLSData();
            }
            finally
            {
                // The finally block restores 0 even when the fetch throws.
                Marshal.WriteInt32(address, 0);
            }
            return result;
        }
    }
}
