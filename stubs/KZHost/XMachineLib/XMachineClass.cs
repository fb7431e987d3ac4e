// Stand-in for the KZ host's script engine (XMachineLib): XMachineClass, an IXMachine that runs no script and answers
// every Evaluate and Call from the answers file KZ_HOME/scripts.xml. Evaluate looks the answer up under each
// identifier of the source, in the order they appear (string literals skipped), and takes the first that has one;
// Call looks it up under the function's name. An answer may be limited to some arguments (attribute args, the
// arguments' values joined by ','); an answer without args serves any arguments; an answer with tn only while the
// account with that personnel number is the current one. Without an answer the result is null.
// See stubs/README.lib.md for the file format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using TelnoVik.KZ;
using TelnoVik.KZ.Core;
using usefulLib;

namespace XMachineLib
{
    public class XMachineClass : IXMachine
    {
        private static readonly Regex Identifier = new Regex(@"""(?:\\.|[^""\\])*""|'(?:\\.|[^'\\])*'|[A-Za-z_А-Яа-яЁё][A-Za-z0-9_А-Яа-яЁё]*");
        private readonly HashSet<string> _modules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private List<XElement> _answers;
        private string _answersStamp;

        public XMachineClass()
        {
        }

        /// <summary>The answers file: KZ_HOME/scripts.xml.</summary>
        public static string AnswersFileName => KzHome.PathOf("scripts.xml");

        /// <summary>The modules loaded and not yet unloaded.</summary>
        public IEnumerable<string> LoadedModules => _modules;

        public object Evaluate(object code, params object[] args)
        {
            var block = code as ScriptBlock ?? new ScriptBlock((string)code);
            args = args ?? new object[0];
            var values = Enumerable.Range(0, args.Length / 2).Select(i => args[2 * i + 1]).ToArray();
            foreach (var name in block.Identifiers)
            {
                if (TryAnswer(name, values, out var answer))
                    return answer;
            }
            Console.Error.WriteLine("XMachine: нет ответа в " + AnswersFileName + " для скрипта: " + block.Source.Trim() + FormatArgs(values, " с аргументами "));
            return null;
        }

        public object Call(string name, params object[] args)
        {
            args = args ?? new object[0];
            if (TryAnswer(name, args, out var answer))
                return answer;
            Console.Error.WriteLine("XMachine: нет ответа в " + AnswersFileName + " для " + name + "(" + FormatArgs(args, "") + ")");
            return null;
        }

        public object CreateBlock(string source) => new ScriptBlock(source);

        public void LoadModule(string module) => _modules.Add(module ?? "");

        public void UnloadModule(string module) => _modules.Remove(module ?? "");

        private bool TryAnswer(string name, object[] args, out object answer)
        {
            // An answer with tn serves only while that account is the current one (the host's script reads the current person).
            var tn = new Lazy<string>(() => KzLsList.CurrentTn.ToString(CultureInfo.InvariantCulture));
            var candidates = Answers.Where(a => string.Equals((string)a.Attribute("name"), name, StringComparison.OrdinalIgnoreCase)
                                                && (a.Attribute("tn") == null || ((string)a.Attribute("tn")).Trim() == tn.Value))
                .OrderBy(a => a.Attribute("tn") == null).ToList();
            var key = NormalizeArgs(FormatArgs(args, ""));
            var chosen = candidates.FirstOrDefault(a => a.Attribute("args") != null && NormalizeArgs((string)a.Attribute("args")) == key)
                         ?? candidates.FirstOrDefault(a => a.Attribute("args") == null);
            answer = chosen == null ? null : ReadValue(chosen.Elements().FirstOrDefault(), name);
            return chosen != null;
        }

        private List<XElement> Answers
        {
            get
            {
                var file = AnswersFileName;
                var stamp = file + "|" + (File.Exists(file) ? File.GetLastWriteTimeUtc(file).Ticks.ToString(CultureInfo.InvariantCulture) : "");
                if (_answers == null || stamp != _answersStamp)
                {
                    _answersStamp = stamp;
                    _answers = File.Exists(file)
                        ? XDocument.Load(file, LoadOptions.PreserveWhitespace).Root?.Elements("answer").ToList() ?? new List<XElement>()
                        : new List<XElement>();
                }
                return _answers;
            }
        }

        /// <summary>The value an answer element holds; the element names the type (see stubs/README.lib.md).</summary>
        private static object ReadValue(XElement value, string name)
        {
            if (value == null)
                return null;
            var text = value.Value;
            var invariant = CultureInfo.InvariantCulture;
            switch (value.Name.LocalName)
            {
                case "null":
                    return null;
                case "string":
                    return text;
                case "int":
                    return int.Parse(text.Trim(), invariant);
                case "uint":
                    return uint.Parse(text.Trim(), invariant);
                case "double":
                    return double.Parse(text.Trim().Replace(',', '.'), invariant);
                case "bool":
                    var flag = text.Trim();
                    return flag == "1" || string.Equals(flag, "true", StringComparison.OrdinalIgnoreCase);
                case "date":
                    return DateTime.ParseExact(text.Trim(), "dd.MM.yyyy", invariant);
                case "array":
                    var items = value.Elements().Select(e => ReadValue(e, name)).ToList();
                    switch ((string)value.Attribute("of") ?? "object")
                    {
                        case "int":
                            return items.Cast<int>().ToArray();
                        case "uint":
                            return items.Cast<uint>().ToArray();
                        case "double":
                            return items.Cast<double>().ToArray();
                        case "string":
                            return items.Cast<string>().ToArray();
                        default:
                            return items.ToArray();
                    }
                case "map":
                    var map = new MapString();
                    foreach (var item in value.Elements("item"))
                        map.Add((string)item.Attribute("key") ?? "", item.Value);
                    return map;
                case "vmap":
                    var vmap = new MapVariant();
                    foreach (var item in value.Elements("item"))
                        vmap.Add((string)item.Attribute("key") ?? "", ReadValue(item.Elements().FirstOrDefault(), name));
                    return vmap;
                case "prop":
                    return new APropBE(text.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries));
                default:
                    throw new FormatException(AnswersFileName + ": ответ " + name + " неизвестного типа <" + value.Name.LocalName + ">");
            }
        }

        private static string FormatArgs(object[] args, string prefix)
        {
            if (args.Length == 0)
                return "";
            return prefix + string.Join(",", args.Select(FormatArg));
        }

        private static string FormatArg(object arg)
        {
            switch (arg)
            {
                case null:
                    return "";
                case string text:
                    return text;
                case bool flag:
                    return flag ? "1" : "0";
                case DateTime date:
                    return date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return arg.ToString();
            }
        }

        private static string NormalizeArgs(string args) => string.Join(",", (args ?? "").Split(',').Select(a => a.Trim()));

        /// <summary>A "compiled" script: its source and the identifiers in it, in order, without repeats.</summary>
        private class ScriptBlock
        {
            public ScriptBlock(string source)
            {
                Source = source ?? "";
                Identifiers = Identifier.Matches(Source).Cast<Match>().Select(m => m.Value)
                    .Where(v => v[0] != '"' && v[0] != '\'').Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }

            public string Source { get; }
            public List<string> Identifiers { get; }
        }
    }
}
