// Stand-in for the KZ host's Consts (TelnoVik.KZ.Core): the host's shared constants.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TelnoVik.KZ.Core
{
    public static class Consts
    {
        /// <summary>The host's "no date": DateTimeHelpers.IsValid is false for it.</summary>
        public static readonly DateTime EmptyDate = DateTime.MinValue;

        /// <summary>A date that stands for "wrong date" where a value is required.</summary>
        public static readonly DateTime InvalidDate = new DateTime(1, 1, 2);

        /// <summary>The last date the host accepts; later ends mean "open, up to now".</summary>
        public static readonly DateTime MaxAllowedDate = new DateTime(2099, 12, 31);

        public static readonly CultureInfo RusCultureInfo = CultureInfo.GetCultureInfo("ru-RU");

        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", "text/plain" },
            { ".csv", "text/csv" },
            { ".htm", "text/html" },
            { ".html", "text/html" },
            { ".xml", "text/xml" },
            { ".pdf", "application/pdf" },
            { ".zip", "application/zip" },
            { ".gz", "application/gzip" },
            { ".rtf", "application/rtf" },
            { ".doc", "application/msword" },
            { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { ".xls", "application/vnd.ms-excel" },
            { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" },
        };

        /// <summary>The MIME type for a file extension (with or without the dot); unknown ones are binary.</summary>
        public static string GetMIME(string extension)
        {
            var ext = extension ?? "";
            if (ext.Length > 0 && ext[0] != '.')
                ext = "." + ext;
            return MimeTypes.TryGetValue(ext, out var mime) ? mime : "application/octet-stream";
        }
    }
}
