// Stand-in support: where the host's data lives for the stand-ins. The folder is named by the environment variable
// KZ_HOME (else the current folder); stubs/README.md describes its layout.
using System;
using System.IO;
using System.Text;

namespace TelnoVik.KZ
{
    internal static class KzHome
    {
        /// <summary>The encoding of every text file under KZ_HOME.</summary>
        public static readonly Encoding Encoding = new UTF8Encoding(false);

        public static string Root
        {
            get
            {
                var home = Environment.GetEnvironmentVariable("KZ_HOME");
                return string.IsNullOrEmpty(home) ? Directory.GetCurrentDirectory() : Path.GetFullPath(home);
            }
        }

        /// <summary>A path under KZ_HOME; parts may hold the host's backslashes.</summary>
        public static string PathOf(params string[] parts)
        {
            var path = Root;
            foreach (var part in parts)
                path = Path.Combine(path, part.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
            return path;
        }
    }
}
