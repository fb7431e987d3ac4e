/*
 * Extension that turns a FileType into a file-dialog filter string of the form
 * "description|pattern"; any other value gives an empty string.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    static class FileTypeHelper
    {
        public static string GetFilter(this FileType fileType)
        {
            switch (fileType)
            {
                case FileType.Xls:
                    return @"Excel Файлы|*.xls;*.xlsx;";
                case FileType.Xml:
                    return @"Xml Файлы(*.xml)| *.xml";
                case FileType.Dbf:
                    return @"Dbf Файлы(*.dbf)| *.dbf";
                case FileType.Csv:
                    return @"Csv Файлы(*.csv)| *.csv";
                default:
                    return "";
            }
        }
    }
}
