// Stand-in support: a plain ini file ([section] and name=value lines) under KZ_HOME, read and written by the
// stand-ins of the host's options and settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelnoVik.KZ
{
    internal class IniFile
    {
        private readonly string _path;
        // section -> name -> value, case-insensitive, in file order.
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string path)
        {
            _path = path;
            if (!File.Exists(path))
                return;
            var section = "";
            foreach (var raw in File.ReadAllLines(path, KzHome.Encoding))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                var eq = line.IndexOf('=');
                if (eq > 0)
                    Section(section)[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public string Get(string section, string name, string defaultValue = null)
        {
            return _sections.TryGetValue(section ?? "", out var values) && values.TryGetValue(name, out var value) ? value : defaultValue;
        }

        public IEnumerable<string> Names(string section)
        {
            return _sections.TryGetValue(section ?? "", out var values) ? values.Keys.ToList() : new List<string>();
        }

        public void Set(string section, string name, string value)
        {
            Section(section)[name] = value ?? "";
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            var lines = new List<string>();
            foreach (var section in _sections)
            {
                if (section.Key.Length > 0)
                    lines.Add("[" + section.Key + "]");
                lines.AddRange(section.Value.Select(v => v.Key + "=" + v.Value));
            }
            File.WriteAllLines(_path, lines, KzHome.Encoding);
        }

        private Dictionary<string, string> Section(string section)
        {
            if (!_sections.TryGetValue(section ?? "", out var values))
                _sections[section ?? ""] = values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            return values;
        }
    }
}
