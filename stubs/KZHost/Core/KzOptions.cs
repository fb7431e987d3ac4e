// Stand-in for the KZ host's options service (TelnoVik.KZ.Core): IOptions over KZ_HOME/options.ini (one section per
// option section, [system] for the calendar and folders), KZ_HOME/user.cfg and KZ_HOME/global.cfg.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.Core
{
    internal class KzOptions : IOptions, ITableTransferOptions
    {
        private const string SystemSection = "system";

        public KzOptions()
        {
        }

        private static IniFile OptionsFile => new IniFile(KzHome.PathOf("options.ini"));

        private static string CfgPath(CfgFile file) => KzHome.PathOf(file == CfgFile.User ? "user.cfg" : "global.cfg");

        public string Get(string name, string section)
        {
            return OptionsFile.Get(section, name, "");
        }

        public T Get<T>(string name, string section)
        {
            return ValueConverter.To<T>(Get(name, section));
        }

        public string GetFromCfg(string section, string name, string defaultValue, params CfgFile[] files)
        {
            var order = files == null || files.Length == 0 ? new[] { CfgFile.User, CfgFile.Global } : files;
            foreach (var file in order)
            {
                var value = new IniFile(CfgPath(file)).Get(section, name);
                if (value != null)
                    return value;
            }
            return defaultValue;
        }

        public void SetToCfg(CfgFile file, string section, string name, string value)
        {
            var cfg = new IniFile(CfgPath(file));
            cfg.Set(section, name, value);
            cfg.Save();
        }

        public string LocalZPL => KzHome.PathOf("ZPL");

        public string RemoteZPL
        {
            get
            {
                var remote = OptionsFile.Get(SystemSection, "RemoteZPL", "");
                return remote.Length == 0 ? LocalZPL : Path.IsPathRooted(remote) ? remote : KzHome.PathOf(remote);
            }
        }

        public string GetZplPathForLS()
        {
            return GetResourceLocation("TAB_LS") == ResourceLocation.Local ? LocalZPL : RemoteZPL;
        }

        public ResourceLocation GetResourceLocation(string resource)
        {
            return Enum.TryParse(OptionsFile.Get("resources", resource, "").Trim(), true, out ResourceLocation location)
                ? location
                : ResourceLocation.Local;
        }

        public string UpdatePath(string relativePath)
        {
            var parts = (relativePath ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var root = parts.Length > 1 && GetResourceLocation(parts[0]) == ResourceLocation.Remote ? RemoteZPL : LocalZPL;
            return parts.Aggregate(root, Path.Combine);
        }

        public ITableTransferOptions TableTransferOptions => this;

        string ITableTransferOptions.GetNameFile() => FromHome(OptionsFile.Get("transfer", "NameFile", ""));

        string ITableTransferOptions.GetNameFileWin() => FromHome(OptionsFile.Get("transfer", "NameFileWin", ""));

        /// <summary>A relative path under KZ_HOME; an absolute or empty one as it is.</summary>
        private static string FromHome(string path) => path.Trim().Length == 0 || Path.IsPathRooted(path) ? path : KzHome.PathOf(path);

        /// <summary>[system] SystemMonth as an absolute month or "MM.yyyy"; the current date's month when not set.</summary>
        public int SystemMonth
        {
            get
            {
                var value = OptionsFile.Get(SystemSection, "SystemMonth", "").Trim();
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var absMonth) && absMonth > 0)
                    return absMonth;
                var date = value.ToKDate();
                return (date.IsValid() ? date : CurrentDate).ToAbsMonth();
            }
        }

        /// <summary>[system] CurrentDate as "dd.MM.yyyy"; today when not set.</summary>
        public DateTime CurrentDate
        {
            get
            {
                var date = OptionsFile.Get(SystemSection, "CurrentDate", "").ToKDate();
                return date.IsValid() ? date : DateTime.Today;
            }
        }

        /// <summary>[kchpseudo] pseudo=KchNum member; else the member of that name; else no_num.</summary>
        public KchNum KchNumFromPseudo(string pseudo)
        {
            var mapped = OptionsFile.Get("kchpseudo", pseudo ?? "", "");
            var name = mapped.Length > 0 ? mapped : pseudo;
            return !string.IsNullOrWhiteSpace(name) && Enum.TryParse(name.Trim(), true, out KchNum num) && Enum.IsDefined(typeof(KchNum), num)
                ? num
                : KchNum.no_num;
        }

        /// <summary>[kchfields] KchNum member = a ','-separated list of "ispdoljn" and "dated"; not listed: a single per-person value.</summary>
        public KchFieldConfig GetKchFieldConfig(KchNum num)
        {
            var file = OptionsFile;
            var value = file.Names("kchfields")
                            .Where(n => Enum.TryParse(n, true, out KchNum listed) && listed == num)
                            .Select(n => file.Get("kchfields", n, ""))
                            .FirstOrDefault() ?? "";
            var tokens = value.Split(',').Select(t => t.Trim().ToLowerInvariant()).ToList();
            return new KchFieldConfig(num, tokens.Contains("ispdoljn"), tokens.Contains("dated") ? KchFieldValKind.dated : KchFieldValKind.single);
        }

        public string GetPasswordFromCryptedValue(string cryptedValue, string key)
        {
            if (string.IsNullOrEmpty(cryptedValue))
                return "";
            var bytes = Convert.FromBase64String(cryptedValue.Trim());
            var keyBytes = Encoding.UTF8.GetBytes(key ?? "");
            if (keyBytes.Length > 0)
                for (var i = 0; i < bytes.Length; i++)
                    bytes[i] ^= keyBytes[i % keyBytes.Length];
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
