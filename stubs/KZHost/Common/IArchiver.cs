// Stand-in for the KZ host's archivers (TelnoVik.KZ.Common): IArchiver, ArchiveType, IArchiverFactory (a service) and
// ArchiverUtils. GzipTar packs and unpacks .tar.gz files through SharpZipLib.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CSharpFunctionalExtensions;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace TelnoVik.KZ.Common
{
    public enum ArchiveType
    {
        GzipTar
    }

    public interface IArchiver
    {
        ArchiveType Type { get; }
        /// <summary>The file extension of the archives, with its dot.</summary>
        string Extension { get; }

        /// <summary>
        /// Packs the files of baseDirectory that match fileMask (* and ?; a mask may name a sub folder) into archiveFileName,
        /// under their names relative to baseDirectory. onFile, if given, hears each name packed.
        /// </summary>
        Result Compress(string archiveFileName, string baseDirectory, string fileMask, string password, Action<string> onFile);

        /// <summary>The names of the files in an archive.</summary>
        Result<IList<string>> GetFileList(string archiveFileName);

        /// <summary>Unpacks the files whose names match fileMask into targetDirectory (created when missing).</summary>
        Result Extract(string archiveFileName, string targetDirectory, string fileMask, string password, Action<string> onFile);
    }

    public interface IArchiverFactory
    {
        IArchiver CreateArchiver(ArchiveType type);
    }

    public class ArchiverFactory : IArchiverFactory
    {
        public IArchiver CreateArchiver(ArchiveType type)
        {
            switch (type)
            {
                case ArchiveType.GzipTar:
                    return new GzipTarArchiver();
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "Неизвестный тип архива");
            }
        }
    }

    public static class ArchiverUtils
    {
        /// <summary>A new random file name (no folder) with the archiver's extension.</summary>
        public static string GenerateTempArchiveFileName(IArchiver archiver)
        {
            return Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + archiver.Extension;
        }

        internal static Regex MaskToRegex(string mask)
        {
            var pattern = Regex.Escape(string.IsNullOrEmpty(mask) ? "*" : mask.Replace('\\', '/')).Replace(@"\*", ".*").Replace(@"\?", ".");
            return new Regex("^" + pattern + "$", RegexOptions.IgnoreCase);
        }
    }

    internal class GzipTarArchiver : IArchiver
    {
        public ArchiveType Type => ArchiveType.GzipTar;
        public string Extension => ".tar.gz";

        public Result Compress(string archiveFileName, string baseDirectory, string fileMask, string password, Action<string> onFile)
        {
            if (!string.IsNullOrEmpty(password))
                return Result.Fail("Архив tar.gz не может быть защищён паролем");
            try
            {
                var mask = (fileMask ?? "*").Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
                var folder = Path.Combine(baseDirectory ?? "", Path.GetDirectoryName(mask) ?? "");
                var files = Directory.GetFiles(folder, Path.GetFileName(mask)).OrderBy(f => f, StringComparer.Ordinal).ToList();
                if (files.Count == 0)
                    return Result.Fail("Нет файлов для упаковки: " + Path.Combine(baseDirectory ?? "", fileMask ?? "*"));
                using (var stream = File.Create(archiveFileName))
                using (var gzip = new GZipOutputStream(stream))
                using (var tar = new TarOutputStream(gzip, Encoding.UTF8))
                {
                    foreach (var file in files)
                    {
                        var name = GetRelativeName(baseDirectory ?? "", file);
                        var entry = TarEntry.CreateTarEntry(name);
                        entry.Size = new FileInfo(file).Length;
                        entry.ModTime = File.GetLastWriteTimeUtc(file);
                        tar.PutNextEntry(entry);
                        using (var input = File.OpenRead(file))
                            input.CopyTo(tar);
                        tar.CloseEntry();
                        onFile?.Invoke(name);
                    }
                }
                return Result.Ok();
            }
            catch (Exception ex)
            {
                return Result.Fail("Ошибка упаковки в архив " + archiveFileName + ": " + ex.Message, ex);
            }
        }

        public Result<IList<string>> GetFileList(string archiveFileName)
        {
            try
            {
                var names = new List<string>();
                ReadEntries(archiveFileName, (entry, tar) => names.Add(entry.Name));
                return Result.Ok<IList<string>>(names);
            }
            catch (Exception ex)
            {
                return Result.Fail<IList<string>>("Ошибка чтения архива " + archiveFileName + ": " + ex.Message, ex);
            }
        }

        public Result Extract(string archiveFileName, string targetDirectory, string fileMask, string password, Action<string> onFile)
        {
            if (!string.IsNullOrEmpty(password))
                return Result.Fail("Архив tar.gz не может быть защищён паролем");
            try
            {
                var mask = ArchiverUtils.MaskToRegex(fileMask);
                var root = Path.GetFullPath(targetDirectory);
                Directory.CreateDirectory(root);
                ReadEntries(archiveFileName, (entry, tar) =>
                {
                    if (!mask.IsMatch(entry.Name))
                        return;
                    var target = Path.GetFullPath(Path.Combine(root, entry.Name.Replace('/', Path.DirectorySeparatorChar)));
                    if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException("Файл архива вне папки распаковки: " + entry.Name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var output = File.Create(target))
                        tar.CopyEntryContents(output);
                    onFile?.Invoke(entry.Name);
                });
                return Result.Ok();
            }
            catch (Exception ex)
            {
                return Result.Fail("Ошибка распаковки архива " + archiveFileName + ": " + ex.Message, ex);
            }
        }

        private static void ReadEntries(string archiveFileName, Action<TarEntry, TarInputStream> onEntry)
        {
            using (var stream = File.OpenRead(archiveFileName))
            using (var gzip = new GZipInputStream(stream))
            using (var tar = new TarInputStream(gzip, Encoding.UTF8))
            {
                TarEntry entry;
                while ((entry = tar.GetNextEntry()) != null)
                {
                    if (!entry.IsDirectory)
                        onEntry(entry, tar);
                }
            }
        }

        private static string GetRelativeName(string baseDirectory, string file)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(file);
            var name = full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? full.Substring(root.Length) : Path.GetFileName(full);
            return name.Replace(Path.DirectorySeparatorChar, '/');
        }
    }
}
