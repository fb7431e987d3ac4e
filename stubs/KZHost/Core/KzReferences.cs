// Stand-in for the KZ host's references and enterprises (TelnoVik.KZ.Core): IReferences over the tables in
// KZ_HOME/refs/ and IEnterpriseList over KZ_HOME/enterprises.ini (one section an enterprise id).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    internal class KzReferences : IReferences
    {
        public KzReferences()
        {
        }

        private static TextTable Load(string name) => TextTable.LoadShared(KzHome.PathOf("refs", name));

        private static int Int(string text) => KzLsList.ParseInt(text);

        /// <summary>refs/tvx.txt: IntCode;ExtCode;ShortName;Alg;CalcOrder;Nach;Mnim.</summary>
        public IReference<ushort, IVidInfo> Tvx
        {
            get
            {
                var items = new Dictionary<ushort, IVidInfo>();
                foreach (var r in Load("tvx.txt").Records())
                {
                    var info = new VidInfo
                    {
                        IntCode = Int(r["IntCode"]),
                        ExtCode = Int(r["ExtCode"]),
                        ShortName = r["ShortName"].Trim(),
                        Alg = Int(r["Alg"]),
                        CalcOrder = Int(r["CalcOrder"]),
                        IsNach = r["Nach"].Trim() == "1",
                        Mnim = Int(r["Mnim"])
                    };
                    items[(ushort)info.IntCode] = info;
                }
                return new Reference<ushort, IVidInfo>(items);
            }
        }

        /// <summary>refs/departments.txt: Code;OrgId;Name.</summary>
        public IReference<int, IDepartment> Departments =>
            new Reference<int, IDepartment>(Load("departments.txt").Records()
                .GroupBy(r => Int(r["Code"]))
                .ToDictionary(g => g.Key, g => (IDepartment)new Department { OrgId = Int(g.First()["OrgId"]), Name = g.First()["Name"].Trim() }));

        public IReference<int, IEnterprise> Enterprises => new Reference<int, IEnterprise>(KzEnterpriseList.Load());

        /// <summary>refs/sources.txt: IntCode;ExtCode.</summary>
        public IReference<int, string> Sources => Codes("sources.txt", "IntCode", "ExtCode");

        /// <summary>refs/subjects.txt: IntCode;ExtCode.</summary>
        public IReference<int, string> Subjects => Codes("subjects.txt", "IntCode", "ExtCode");

        /// <summary>refs/typedocs.txt: Code;Name.</summary>
        public IReference<int, string> TypeDocs => Codes("typedocs.txt", "Code", "Name");

        private static IReference<int, string> Codes(string file, string keyField, string valueField)
        {
            return new Reference<int, string>(Load(file).Records()
                .GroupBy(r => Int(r[keyField]))
                .ToDictionary(g => g.Key, g => g.First()[valueField].Trim()));
        }
    }

    internal class VidInfo : IVidInfo
    {
        public int IntCode { get; set; }
        public int ExtCode { get; set; }
        public string ShortName { get; set; }
        public int Alg { get; set; }
        public int CalcOrder { get; set; }
        public bool IsNach { get; set; }
        public int Mnim { get; set; }
    }

    internal class Department : IDepartment
    {
        public string Name { get; set; }
        public int OrgId { get; set; }
    }

    internal class Enterprise : IEnterprise
    {
        private readonly Dictionary<string, string> _vars;

        public Enterprise(int id, Dictionary<string, string> vars)
        {
            Id = id;
            _vars = vars;
        }

        public int Id { get; }

        public string Name => Var("ИМЯП");

        public string Var(string name) => _vars.TryGetValue(name ?? "", out var value) ? value : "";
    }

    internal class KzEnterpriseList : Reference<int, IEnterprise>, IEnterpriseList
    {
        private readonly IKZ _kz;

        public KzEnterpriseList(IKZ kz) : base(Load)
        {
            _kz = kz;
        }

        /// <summary>[system] BaseEnterprise in options.ini; the smallest id when not set.</summary>
        public int BaseId
        {
            get
            {
                var baseId = KzLsList.ParseInt(_kz.GetService<IOptions>().Get("BaseEnterprise", "system"));
                return baseId != 0 || Count == 0 ? baseId : Keys.Min();
            }
        }

        internal static string FilePath => KzHome.PathOf("enterprises.ini");

        internal static Dictionary<int, IEnterprise> Load()
        {
            var ini = new IniFile(FilePath);
            var result = new Dictionary<int, IEnterprise>();
            foreach (var section in SectionNames(FilePath))
            {
                if (!int.TryParse(section, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))
                    continue;
                result[id] = new Enterprise(id, ini.Names(section).ToDictionary(n => n, n => ini.Get(section, n, ""), StringComparer.OrdinalIgnoreCase));
            }
            return result;
        }

        private static IEnumerable<string> SectionNames(string path)
        {
            if (!File.Exists(path))
                return new string[0];
            return File.ReadAllLines(path, KzHome.Encoding)
                       .Select(l => l.Trim())
                       .Where(l => l.StartsWith("[") && l.EndsWith("]"))
                       .Select(l => l.Substring(1, l.Length - 2).Trim())
                       .Distinct()
                       .ToList();
        }
    }
}
