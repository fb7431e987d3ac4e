using System;
using System.IO;
using System.Text;
using Xunit;

// The host's data folder (KZ_HOME) is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelnoVik.KZ.COM.Tests
{
    /// <summary>
    /// A fresh KZ_HOME for one test: a temporary folder with the add-in's ZPL templates copied in, named by the
    /// KZ_HOME variable until disposed of.
    /// </summary>
    public sealed class TestKzHome : IDisposable
    {
        private readonly string _previous = Environment.GetEnvironmentVariable("KZ_HOME");

        public TestKzHome()
        {
            Root = Path.Combine(Path.GetTempPath(), "kzhome_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            var zpl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZPL");
            if (Directory.Exists(zpl))
                CopyFolder(zpl, Path.Combine(Root, "ZPL"));
            Environment.SetEnvironmentVariable("KZ_HOME", Root);
        }

        public string Root { get; }

        public string PathOf(string relative) => Path.Combine(Root, relative.Replace('\\', Path.DirectorySeparatorChar));

        /// <summary>Writes a text file under KZ_HOME (UTF-8 unless another encoding is given) and returns its path.</summary>
        public string Write(string relative, string text, Encoding encoding = null)
        {
            var path = PathOf(relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, encoding ?? new UTF8Encoding(false));
            return path;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("KZ_HOME", _previous);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var folder in Directory.GetDirectories(from))
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }
    }
}
