// Stand-in for the KZ host's XsdSimpleChecker (TelnoVik.KZ.Common): checks XML files against an XSD schema
// (System.Xml.Schema) and shows the outcome of an export (headless: printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting.Checks;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.Common
{
    public static class XsdSimpleChecker
    {
        /// <summary>
        /// Validates each file against the schema xsdFilename (its includes and imports are read from its folder).
        /// With checkAllFiles false the check stops after the first file that has errors.
        /// </summary>
        public static XsdCheckResult CheckByXsd(List<string> files, string xsdFilename, bool checkAllFiles)
        {
            var result = new XsdCheckResult
            {
                XmlFilename = files.FirstOrDefault(),
                Files = files.ToList(),
                XsdFilename = xsdFilename
            };
            var schemas = new XmlSchemaSet();
            using (var reader = XmlReader.Create(xsdFilename, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                schemas.Add(null, reader);
            schemas.Compile();

            foreach (var file in files)
            {
                var errorsBefore = result.Errors.Count;
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, Schemas = schemas };
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationEventHandler += (sender, e) =>
                    result.Errors.Add($"{Path.GetFileName(file)} ({e.Exception?.LineNumber}, {e.Exception?.LinePosition}): {e.Message}");
                try
                {
                    using (var reader = XmlReader.Create(file, settings))
                    {
                        while (reader.Read())
                        {
                        }
                    }
                }
                catch (XmlException ex)
                {
                    result.Errors.Add($"{Path.GetFileName(file)} ({ex.LineNumber}, {ex.LinePosition}): {ex.Message}");
                }
                if (!checkAllFiles && result.Errors.Count > errorsBefore)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Tells the user how an export went: the error of a failed one, the warning of one passed on without files, the
        /// schema violations, or message with an offer to open the folder of the file.
        /// </summary>
        public static void ShowExportResult(IUserInteraction userInteraction, Result<XsdCheckResult> result, string message, string caption)
        {
            if (result.IsFailure)
            {
                if (result.IsCanceled)
                    MsgBox.ShowInfo(result.Error);
                else
                    MsgBox.ShowError(result.Error, caption);
                return;
            }
            var check = result.Value;
            if (check == null)
            {
                MsgBox.Show(result.Warning, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var text = result.IsWarning ? message + Environment.NewLine + result.Warning : message;
            if (check.HasErrors)
            {
                MsgBox.Show(text + Environment.NewLine + "Файл не соответствует схеме " + Path.GetFileName(check.XsdFilename) + ":" +
                            Environment.NewLine + string.Join(Environment.NewLine, check.Errors), caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            MsgBox.ShowOpenFolderMsg(text, check.XmlFilename, caption, MessageBoxImage.Asterisk);
        }
    }
}
