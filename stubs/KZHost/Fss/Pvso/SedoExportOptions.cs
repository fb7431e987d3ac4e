// Stand-in for the KZ host's SedoExportOptions, SedoExportAddress and SedoExportAddressGuid (TelnoVik.KZ.Fss.Pvso):
// which of an insured person's addresses the SEDO export writes, and whether with its GUID.
using System;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class SedoExportOptions
    {
        public SedoExportOptions()
        {
        }

        public SedoExportOptions(SedoExportOptions other)
        {
            if (other == null)
                return;
            ExportAddress = other.ExportAddress;
            ExportAddressGuid = other.ExportAddressGuid;
        }

        public SedoExportAddress ExportAddress { get; set; } = SedoExportAddress.Registration;
        public SedoExportAddressGuid ExportAddressGuid { get; set; } = SedoExportAddressGuid.Local;
    }

    public enum SedoExportAddress
    {
        /// <summary>The address of registration (by default).</summary>
        Registration = 0,

        /// <summary>The temporary (actual) address.</summary>
        Actual = 1,
    }

    public enum SedoExportAddressGuid
    {
        /// <summary>The address GUID kept in KZ is written with the address.</summary>
        Local = 0,

        /// <summary>No address GUID is written.</summary>
        None = 1,
    }
}
