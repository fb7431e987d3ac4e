// Stand-in for the KZ host's list of personal accounts (TelnoVik.KZ.Core): ILsList over KZ_HOME/ls_list.txt and the
// accounts' folders KZ_HOME/LS/<Tn>/ (kch.txt: card fields, dolgn.txt: positions, rows.txt: calculation rows).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core.Orders;

namespace TelnoVik.KZ.Core
{
    internal class KzLsList : ILsList
    {
        private readonly IKZ _kz;
        private LsData _global;

        /// <summary>
        /// The account read last by ReadLS and not yet disposed of: as in the host, reading an account makes it the
        /// current one (GetGlobalLSData, the scripts' person) until it is closed. One for the process, like the host's.
        /// </summary>
        private static LsData _read;

        private static LsData OpenRead => _read != null && _read.Root == KzHome.Root ? _read : null;

        /// <summary>The personnel number of the current account: the one read (ReadLS) and open, else [system] CurrentTn.</summary>
        internal static int CurrentTn => OpenRead?.Tn ?? ParseInt(new KzOptions().Get("CurrentTn", "system"));

        public KzLsList(IKZ kz)
        {
            _kz = kz;
        }

        internal IOptions Options => _kz.GetService<IOptions>();
        internal IReferences References => _kz.GetService<IReferences>();

        private static string ListPath => KzHome.PathOf("ls_list.txt");

        /// <summary>Every entry of ls_list.txt, the ones the user does not see included.</summary>
        private static List<LsListElem> AllEntries()
        {
            var table = TextTable.LoadShared(ListPath);
            return table.Records().Select(r => new LsListElem(
                    new PersonId(r["Id"]),
                    ParseInt(r["Tn"]),
                    r["Snils"].Trim(),
                    ParseInt(r["Selected"]),
                    r["Filter"].Trim() == "1",
                    ParseAccess(r["Access"])))
                .ToList();
        }

        private static LsListElemAccessLevel ParseAccess(string text)
        {
            var level = LsListElemAccessLevel.None;
            foreach (var token in (text ?? "").Split(',').Select(t => t.Trim()).Where(t => t.Length > 0))
            {
                if (token.Equals("All", StringComparison.OrdinalIgnoreCase))
                    level |= LsListElemAccessLevel.ReadModel | LsListElemAccessLevel.ReadAnyCalculationData;
                else
                    level |= (LsListElemAccessLevel)Enum.Parse(typeof(LsListElemAccessLevel), token, true);
            }
            return level;
        }

        internal static int ParseInt(string text)
        {
            return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public IList<LsListElem> Full => AllEntries().Where(e => e.AccessLevel.HasFlag(LsListElemAccessLevel.ReadModel)).ToList();

        public int FindByTn(int tn)
        {
            var full = Full;
            for (var i = 0; i < full.Count; i++)
                if (full[i].Tn == tn)
                    return i;
            return -1;
        }

        public LsListElemAccessLevel GetAccessLevel(PersonId id)
        {
            return AllEntries().FirstOrDefault(e => e.Id == id)?.AccessLevel ?? LsListElemAccessLevel.None;
        }

        public PersonId IdFromTn(int tn)
        {
            return Full.FirstOrDefault(e => e.Tn == tn)?.Id ?? PersonId.EmptyId;
        }

        public int TnFromId(PersonId id)
        {
            return Full.FirstOrDefault(e => e.Id == id)?.Tn ?? 0;
        }

        /// <summary>The account read by ReadLS and still open, else the one whose personnel number is [system] CurrentTn in options.ini.</summary>
        public ILSData GetGlobalLSData()
        {
            if (OpenRead != null)
                return OpenRead;
            var tn = ParseInt(Options.Get("CurrentTn", "system"));
            if (_global != null && _global.Tn == tn && _global.Root == KzHome.Root)
                return _global;
            var entry = AllEntries().FirstOrDefault(e => e.Tn == tn);
            if (tn == 0 || entry == null)
                throw new InvalidOperationException("Нет открытого лицевого счета ([system] CurrentTn в options.ini)");
            return _global = new LsData(this, entry.Tn);
        }

        /// <summary>An account read by ReadLS is closed: the one current before it is current again.</summary>
        internal static void Close(LsData ls)
        {
            if (ReferenceEquals(_read, ls))
                _read = ls.Previous;
        }

        public ILS ReadLS(PersonId id, LSReadFlags flags = LSReadFlags.None)
        {
            var entry = AllEntries().FirstOrDefault(e => e.Id == id);
            if (entry == null || id == PersonId.EmptyId)
                return null;
            if (!entry.HasReadAccess)
            {
                if (flags.HasFlag(LSReadFlags.NoErrorForDb))
                    return null;
                throw new AccessDeniedException($"К лицевому счету с ТН {entry.Tn} нет доступа у текущего расчетчика");
            }
            try
            {
                var ls = new LsData(this, entry.Tn) { Previous = _read };
                return _read = ls;
            }
            catch (Exception) when (flags.HasFlag(LSReadFlags.NoErrorForDb))
            {
                return null;
            }
        }
    }

    /// <summary>One account read from KZ_HOME/LS/&lt;Tn&gt;/.</summary>
    internal class LsData : ILS
    {
        private readonly KzLsList _list;
        private readonly List<string[]> _kch;
        private readonly TextTable _kchTable;
        private readonly IspDoljnList _doljns;
        private readonly RowNUList _rows;

        public LsData(KzLsList list, int tn)
        {
            _list = list;
            Tn = tn;
            _kchTable = TextTable.LoadOrEmpty(FilePath("kch.txt"));
            _kch = _kchTable.Rows;
            _doljns = new IspDoljnList(TextTable.LoadOrEmpty(FilePath("dolgn.txt")));
            _rows = new RowNUList(this, TextTable.LoadOrEmpty(FilePath("rows.txt")));
        }

        public int Tn { get; }

        /// <summary>The KZ_HOME folder the account was read from.</summary>
        internal string Root { get; } = KzHome.Root;

        /// <summary>The account that was current before ReadLS read this one; current again when this one is disposed of.</summary>
        internal LsData Previous { get; set; }

        internal IOptions Options => _list.Options;
        internal IReferences References => _list.References;
        internal IspDoljnList Doljns => _doljns;

        internal string FilePath(string name) => KzHome.PathOf("LS", Tn.ToString(CultureInfo.InvariantCulture), name);

        public IKch Kch(int combine) => new LsKch(this, combine);

        public IIspDoljnList IspDoljnList => _doljns;

        public IRowNUList RowNUList => _rows;

        /// <summary>The value of the field for the combine in force at the current date.</summary>
        internal KchValue GetKchValue(int combine, KchNum num)
        {
            var current = Options.CurrentDate.Date;
            var candidates = _kch
                .Select((row, order) => new
                {
                    Combine = KzLsList.ParseInt(_kchTable.Get(row, "Combine")),
                    Num = Options.KchNumFromPseudo(_kchTable.Get(row, "Field").Trim()),
                    Date = _kchTable.Get(row, "Date").ToKDate(),
                    Value = _kchTable.Get(row, "Value"),
                    Order = order
                })
                .Where(r => r.Combine == combine && r.Num == num && r.Num != KchNum.no_num && (!r.Date.IsValid() || r.Date <= current))
                .OrderBy(r => r.Date)
                .ThenBy(r => r.Order)
                .ToList();
            var last = candidates.LastOrDefault();
            return last == null ? new KchValue("", Consts.EmptyDate) : new KchValue(last.Value, last.Date);
        }

        public void Dispose()
        {
            KzLsList.Close(this);
        }
    }

    internal class LsKch : IKch
    {
        public LsKch(LsData owner, int combine)
        {
            Owner = owner;
            Combine = combine;
        }

        public LsData Owner { get; }
        public int Combine { get; }

        public KchValue GetValue(KchNum num) => Owner.GetKchValue(Combine, num);
    }

    internal class IspDoljn : IIspDoljn
    {
        public int Combine { get; set; }
        public int IdHost { get; set; }
        public string Kod { get; set; }
        public string Name { get; set; }
        public bool IsBase { get; set; }
        public int Podr { get; set; }
        public byte Src { get; set; }
        public int Subject { get; set; }
    }

    /// <summary>dolgn.txt: Combine;IdHost;Kod;Name;Base;Podr;Src;Subject.</summary>
    internal class IspDoljnList : IIspDoljnList
    {
        private readonly Dictionary<int, IIspDoljn> _items = new Dictionary<int, IIspDoljn>();

        public IspDoljnList(TextTable table)
        {
            foreach (var r in table.Records())
            {
                var doljn = new IspDoljn
                {
                    Combine = KzLsList.ParseInt(r["Combine"]),
                    IdHost = KzLsList.ParseInt(r["IdHost"]),
                    Kod = r["Kod"].Trim(),
                    Name = r["Name"].Trim(),
                    IsBase = r["Base"].Trim() == "1",
                    Podr = KzLsList.ParseInt(r["Podr"]),
                    Src = (byte)KzLsList.ParseInt(r["Src"]),
                    Subject = KzLsList.ParseInt(r["Subject"])
                };
                _items[doljn.Combine] = doljn;
            }
            var main = _items.Values.Cast<IspDoljn>().FirstOrDefault(d => d.IsBase) ?? _items.Values.Cast<IspDoljn>().FirstOrDefault();
            BaseCombineId = main?.Combine ?? 0;
        }

        public int BaseCombineId { get; }

        public IIspDoljn this[int key] => _items[key];
        public IEnumerable<int> Keys => _items.Keys;
        public IEnumerable<IIspDoljn> Values => _items.Values;
        public int Count => _items.Count;
        public bool ContainsKey(int key) => _items.ContainsKey(key);
        public bool TryGetValue(int key, out IIspDoljn value) => _items.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<int, IIspDoljn>> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class RowNU : IRowNU
    {
        private readonly LsData _owner;

        public RowNU(LsData owner, RowNUCode code)
        {
            _owner = owner;
            Code = code;
        }

        public RowNUCode Code { get; }
        public double IntCode => Code.Code;
        public int IspDoljn { get; set; }
        public int PodrRaw { get; set; }
        public byte SrcRaw { get; set; }
        public int SubjectRaw { get; set; }
        public List<SumElem> Elems { get; } = new List<SumElem>();

        private VidInfo Vid => _owner.References.Tvx.TryGetValue((ushort)Code.Vid, out var info) ? info as VidInfo : null;

        private IspDoljn Position => _owner.Doljns.TryGetValue(IspDoljn, out var doljn) ? (IspDoljn)doljn : null;

        public double ExtCode => Vid?.ExtCode ?? Code.Vid;
        public string CodeShortName => Vid?.ShortName ?? "";
        public bool IsNach => Vid?.IsNach ?? false;
        public int IsMnim => Vid?.Mnim ?? 0;
        public byte Src => SrcRaw != 0 ? SrcRaw : Position?.Src ?? 0;
        public int Subject => SubjectRaw != 0 ? SubjectRaw : Position?.Subject ?? 0;
        public IEnumerable<ISumElem> SumVect => Elems;
    }

    /// <summary>rows.txt: one line a sum: Code;IspDoljn;Podr;Src;Subject;m;mv;Sum;Rv;Date;IdVed (IdVed: ','-separated id[:sum]).</summary>
    internal class RowNUList : IRowNUList
    {
        private static readonly string[] Fields = { "Code", "IspDoljn", "Podr", "Src", "Subject", "m", "mv", "Sum", "Rv", "Date", "IdVed" };
        private readonly LsData _owner;
        private readonly List<RowNU> _rows = new List<RowNU>();

        public RowNUList(LsData owner, TextTable table)
        {
            _owner = owner;
            foreach (var r in table.Records())
            {
                var code = new RowNUCode(ParseDouble(r["Code"]));
                var row = _rows.FirstOrDefault(x => x.Code.Equals(code));
                if (row == null)
                {
                    row = new RowNU(owner, code)
                    {
                        IspDoljn = KzLsList.ParseInt(r["IspDoljn"]),
                        PodrRaw = KzLsList.ParseInt(r["Podr"]),
                        SrcRaw = (byte)KzLsList.ParseInt(r["Src"]),
                        SubjectRaw = KzLsList.ParseInt(r["Subject"])
                    };
                    _rows.Add(row);
                }
                var elem = new SumElem
                {
                    m = KzLsList.ParseInt(r["m"]),
                    mv = KzLsList.ParseInt(r["mv"]),
                    Sum = ParseDouble(r["Sum"]),
                    rv = (float)ParseDouble(r["Rv"]),
                    Date = new KDate(r["Date"].ToKDate())
                };
                foreach (var pay in r["IdVed"].Split(',').Select(p => p.Trim()).Where(p => p.Length > 0))
                {
                    var parts = pay.Split(':');
                    elem.Pays.Add(new SumPay { IdVed = KzLsList.ParseInt(parts[0]), Sum = parts.Length > 1 ? ParseDouble(parts[1]) : elem.Sum });
                }
                row.Elems.Add(elem);
            }
        }

        private static double ParseDouble(string text)
        {
            return double.TryParse((text ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        private static string Format(double value) => value.ToString("0.########", CultureInfo.InvariantCulture);

        public IEnumerator<IRowNU> GetEnumerator() => _rows.Cast<IRowNU>().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void MergeRows(RowNUCode source, RowNUCode target)
        {
            var from = _rows.FirstOrDefault(r => r.Code.Equals(source)) ?? throw new KeyNotFoundException($"Нет строки с кодом {source}");
            var to = _rows.FirstOrDefault(r => r.Code.Equals(target)) ?? throw new KeyNotFoundException($"Нет строки с кодом {target}");
            if (ReferenceEquals(from, to))
                return;
            foreach (var elem in from.Elems)
            {
                var same = to.Elems.FirstOrDefault(e => e.m == elem.m && e.mv == elem.mv);
                if (same == null)
                {
                    to.Elems.Add(elem);
                    continue;
                }
                same.Sum += elem.Sum;
                same.rv += elem.rv;
                same.Pays.AddRange(elem.Pays);
                if (same.Date.IsValid() == 0)
                    same.Date = elem.Date;
            }
            _rows.Remove(from);
            Save();
        }

        private void Save()
        {
            var table = new TextTable(Fields);
            foreach (var row in _rows)
            foreach (var e in row.Elems)
            {
                table.Rows.Add(new[]
                {
                    Format(row.Code.Code), row.IspDoljn.ToString(CultureInfo.InvariantCulture), row.PodrRaw.ToString(CultureInfo.InvariantCulture),
                    row.SrcRaw.ToString(CultureInfo.InvariantCulture), row.SubjectRaw.ToString(CultureInfo.InvariantCulture),
                    e.m.ToString(CultureInfo.InvariantCulture), e.mv.ToString(CultureInfo.InvariantCulture), Format(e.Sum), Format(e.rv),
                    e.Date.ToString(), string.Join(",", e.Pays.Select(p => p.IdVed.ToString(CultureInfo.InvariantCulture) + ":" + Format(p.Sum)))
                });
            }
            table.Save(_owner.FilePath("rows.txt"));
        }
    }
}
