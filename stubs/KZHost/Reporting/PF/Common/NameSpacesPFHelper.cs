// Stand-in for the KZ host's NameSpacesPFHelper and its namespace set (TelnoVik.KZ.Reporting.PF.Common).
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace TelnoVik.KZ.Reporting.PF.Common
{
    /// <summary>The XML namespaces a pension fund (PFR) report file uses besides its default one.</summary>
    public class NameSpacesPF
    {
        /// <summary>Default namespace of the report, e.g. http://пф.рф/ВС/СЗВ-М/2017-01-01.</summary>
        public XNamespace Default { get; set; }

        /// <summary>Unified types (УТ): person data such as the name and SNILS.</summary>
        public XNamespace УТ { get; set; }

        /// <summary>Individual-record types (ИС) of the report's schema version.</summary>
        public XNamespace ИС { get; set; }

        /// <summary>Document-flow attributes (АФ).</summary>
        public XNamespace АФ { get; set; }
    }

    public static class NameSpacesPFHelper
    {
        public const string UnifiedTypesNS = "http://пф.рф/унифицированныеТипы/2014-01-01";
        public const string DocFlowNS = "http://пф.рф/АФ";
        private const string IndRecordTypesPrefix = "http://пф.рф/ВС/типыИС/";

        private static readonly Regex SchemaDate = new Regex(@"/(\d{4}-\d{2}-\d{2})/?$");

        /// <summary>
        /// The namespace set for a report whose default namespace is given: ИС takes the schema date
        /// that ends the default namespace (…/СЗВ-СТАЖ/2017-01-01 → http://пф.рф/ВС/типыИС/2017-01-01),
        /// УТ and АФ are the unified-types and document-flow namespaces the 2017 schemas import.
        /// </summary>
        public static NameSpacesPF CreateForReportDefaultNS(string defaultNs)
        {
            if (string.IsNullOrEmpty(defaultNs))
                throw new ArgumentException("Не задано пространство имен отчета", nameof(defaultNs));
            var match = SchemaDate.Match(defaultNs);
            if (!match.Success)
                throw new ArgumentException("В пространстве имен отчета \"" + defaultNs + "\" нет даты схемы", nameof(defaultNs));
            return new NameSpacesPF
            {
                Default = defaultNs,
                УТ = UnifiedTypesNS,
                ИС = IndRecordTypesPrefix + match.Groups[1].Value,
                АФ = DocFlowNS,
            };
        }
    }
}
