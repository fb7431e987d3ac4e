/*
 * Configures TxtWriterBase for Ubrir text output with the given encoding and delimiter, semicolon
 * by default, and sets RemoveLastDelimiter to false.
 */
using System.Text;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Ubrir.Common
{
    public class UbrirTxtWriter<TPersData> : TxtWriterBase<TPersData>
        where TPersData : IPersonData
    {
        public UbrirTxtWriter(string path, bool rewriteIfExist, Encoding encoding, char delimiter = ';')
            : base(path, rewriteIfExist)
        {
            Encoding = encoding;
            Delimiter = delimiter;
            RemoveLastDelimiter = false;
        }
    }
}
