// Stand-in for the KZ host's KTable (TelnoVik.KZ.Core): a K-table over a print table (usefulLib.IPrnTable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using usefulLib;

namespace TelnoVik.KZ.Core
{
    public class KTable : IKTable
    {
        private readonly bool _needTransaction;
        private bool _changed;
        private bool _disposed;

        /// <param name="table">The print table.</param>
        /// <param name="need_transaction">True: the changes are written to the print table's file (Rewrite) when the
        /// K-table is disposed; false: the caller writes them.</param>
        /// <param name="context">The host's transaction context; the stand-in has none, so it is not used.</param>
        public KTable(IPrnTable table, bool need_transaction = true, object context = null)
        {
            Pt = table ?? throw new ArgumentNullException(nameof(table));
            _needTransaction = need_transaction;
        }

        public IPrnTable Pt { get; }

        public int Count => Pt.Count_Rcr();

        public IKTableRecord this[int rcr]
        {
            get
            {
                if (rcr < 0 || rcr >= Count)
                    throw new ArgumentOutOfRangeException(nameof(rcr), $"Нет записи {rcr} в таблице (записей {Count})");
                return new KTableRecord(this, rcr);
            }
        }

        /// <summary>Calls the action for every record with its index.</summary>
        public void ForEach(Action<IKTableRecord, int> action)
        {
            for (var rcr = 0; rcr < Count; rcr++)
                action(new KTableRecord(this, rcr), rcr);
        }

        public IKTableRecord AddRecord()
        {
            MarkChanged();
            return new KTableRecord(this, Pt.Add_Rcr());
        }

        public void RemoveAt(int rcr)
        {
            MarkChanged();
            Pt.Del_Rcr(rcr);
        }

        public void Clear()
        {
            MarkChanged();
            Pt.Clear();
        }

        public IEnumerable<string> FieldNames => Enumerable.Range(0, Pt.Count_Fld()).Select(Pt.GetFieldName);

        public void SaveTo(string fileName)
        {
            var copy = new PrnTable(fileName, FieldNames.ToList());
            var fields = FieldNames.ToList();
            for (var rcr = 0; rcr < Count; rcr++)
            {
                var target = copy.Add_Rcr();
                foreach (var field in fields)
                    copy.STextS(field, target, Pt.TextS(field, rcr), 1);
            }
            copy.Rewrite();
        }

        internal void MarkChanged()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(KTable));
            _changed = true;
        }

        public IEnumerator<IKTableRecord> GetEnumerator()
        {
            for (var rcr = 0; rcr < Count; rcr++)
                yield return new KTableRecord(this, rcr);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            if (_needTransaction && _changed)
                Pt.Rewrite();
            _disposed = true;
        }

        private class KTableRecord : IKTableRecord
        {
            private readonly KTable _table;
            private readonly int _rcr;

            public KTableRecord(KTable table, int rcr)
            {
                _table = table;
                _rcr = rcr;
            }

            public string this[string fieldName]
            {
                get => _table.Pt.TextS(fieldName, _rcr);
                set
                {
                    _table.MarkChanged();
                    _table.Pt.STextS(fieldName, _rcr, value ?? "", 1);
                }
            }

            public string this[int fieldIndex]
            {
                get => this[FieldName(fieldIndex)];
                set => this[FieldName(fieldIndex)] = value;
            }

            public bool TryGetFieldIndex(string fieldName, out int index)
            {
                index = _table.Pt.GetFieldIndex(fieldName);
                return index >= 0;
            }

            public int FieldIndex(string fieldName)
            {
                if (!TryGetFieldIndex(fieldName, out var index))
                    throw new ArgumentException($"Нет поля {fieldName} в таблице", nameof(fieldName));
                return index;
            }

            private string FieldName(int fieldIndex)
            {
                if (fieldIndex < 0 || fieldIndex >= _table.Pt.Count_Fld())
                    throw new ArgumentOutOfRangeException(nameof(fieldIndex), $"Нет поля {fieldIndex} в таблице");
                return _table.Pt.GetFieldName(fieldIndex);
            }
        }
    }

    internal class KzKTableManager : IKTableManager
    {
        private readonly IKZ _kz;

        public KzKTableManager(IKZ kz)
        {
            _kz = kz;
        }

        public IKTable OpenTable(string fileName, KTableFlags flags)
        {
            var path = Path.IsPathRooted(fileName) ? fileName : _kz.GetService<IOptions>().UpdatePath(fileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("Не найден файл таблицы " + path, path);
            var prn = PrnTable.Load(path);
            if (flags.HasFlag(KTableFlags.SkipEmpty))
            {
                var fields = prn.Count_Fld();
                for (var rcr = prn.Count_Rcr() - 1; rcr >= 0; rcr--)
                    if (Enumerable.Range(0, fields).All(f => prn.TextN(f, rcr).Trim().Length == 0))
                        prn.Del_Rcr(rcr);
            }
            return new KTable(prn, !flags.HasFlag(KTableFlags.tfReadOnly));
        }

        public IKTable CreateTable(IEnumerable<string> fieldNames, KTableFlags flags)
        {
            var file = Path.Combine(Path.GetTempPath(), "ktable-" + Guid.NewGuid().ToString("N") + ".txt");
            return new KTable(new PrnTable(file, fieldNames.ToList()), false);
        }
    }
}
