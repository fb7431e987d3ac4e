// Stand-in for the KZ host's XsdCheckResult (TelnoVik.KZ.Core.Reporting.Checks): the outcome of checking XML files
// against an XSD schema (TelnoVik.KZ.Common.XsdSimpleChecker fills it).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting.Checks
{
    public class XsdCheckResult
    {
        /// <summary>The (first) file checked; the one the user is shown.</summary>
        public string XmlFilename { get; set; }

        /// <summary>The files checked.</summary>
        public List<string> Files { get; set; } = new List<string>();

        /// <summary>The schema; null when none was used.</summary>
        public string XsdFilename { get; set; }

        /// <summary>"file (line, column): message" for each violation.</summary>
        public List<string> Errors { get; set; } = new List<string>();

        public bool HasErrors => Errors.Count > 0;
    }
}
