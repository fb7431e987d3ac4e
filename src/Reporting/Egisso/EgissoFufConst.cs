/*
 * Holds the five XML namespace URIs used by the serialized types. It also maps each of them to a
 * short prefix, so that serialized output can declare fixed prefixes.
 */
using System.Collections.Generic;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    internal class EgissoFufConst
    {
        public const string PackageNs = "urn://egisso-ru/types/package-RAF/1.0.3";
        public const string AssignmentFactNs = "urn://egisso-ru/types/assignment-fact/1.0.3";
        public const string PersonInfoNs = "urn://egisso-ru/types/prsn-info/1.0.3";
        public const string MessageNs = "urn://egisso-ru/msg/10.06.S/1.0.2";
        public const string CommonNs = "urn://x-artefacts-smev-gov-ru/supplementary/commons/1.0.1";

        public static Dictionary<string, string> NamespacePrefix = new Dictionary<string, string>
            {
                {PackageNs, "ns21"},
                {AssignmentFactNs, "ns22"},
                {PersonInfoNs, "ns23"},
                {CommonNs, "ns24"},
                {MessageNs, "ns26"}
            };
    }
}
