// Stand-in for the KZ host's SedoExportOptionsHelper (TelnoVik.KZ.Fss.Pvso): the SEDO export options from the host's
// settings, section [pvso]: SedoAdrOut (Registration/Actual or 0/1) and SedoAdrGuidOut (Local/None or 0/1).
using System;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.Fss.Pvso
{
    public static class SedoExportOptionsHelper
    {
        public static SedoExportOptions BuildSedoExportOptions(IOptions options)
        {
            return new SedoExportOptions
            {
                ExportAddress = Parse(options.Get("SedoAdrOut", "pvso"), SedoExportAddress.Registration),
                ExportAddressGuid = Parse(options.Get("SedoAdrGuidOut", "pvso"), SedoExportAddressGuid.Local),
            };
        }

        /// <summary>An enum value by its name or number; the default for a blank or unknown text.</summary>
        private static T Parse<T>(string text, T defaultValue) where T : struct
        {
            T value;
            if (string.IsNullOrWhiteSpace(text) || !Enum.TryParse(text.Trim(), true, out value) || !Enum.IsDefined(typeof(T), value))
                return defaultValue;
            return value;
        }
    }
}
